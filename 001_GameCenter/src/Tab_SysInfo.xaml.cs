/*
 * Hosts one of two system-info views inside uxMainGrid and forwards commands to whichever view is
 * current. Setting CanShiftAction clears the grid, creates a Tab_SysInfoShiftMode or a
 * Tab_SysInfoNoShiftMode, and keeps it in sysInfo. IsStopBW and ReSetShiftMode then pass their
 * calls through sysInfo. The class also registers a tunnelling routed event and exposes it through
 * the interface's event.
 */
using System.ServiceProcess;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


namespace GameCenter
{
    /// <summary>
    /// Tab_SysInfo.xaml 的互動邏輯
    /// </summary>
    public partial class Tab_SysInfo : UserControl,Tab_BaseInterface
    {
        /// <summary>
        /// Holds the view that CanShiftAction last created; it stays null until that setter runs.
        /// </summary>
        Tab_SysInfoShiftModeInterFace sysInfo = null;
        public bool IsStopBW
        {
            get { return isStopBW; }
            set 
            {
                isStopBW = value; 
                // CanShiftAction must be set before this, since sysInfo is null until then.
                sysInfo.IsStopBW = value;
            }
        }
        public bool CanShiftAction
        {
            set
            {
                canShiftAction = value;
                // Clearing first keeps just one view in the grid, and every set replaces the old
                // view with a new instance.
                uxMainGrid.Children.Clear();
                if (canShiftAction)
                {
                    Tab_SysInfoShiftMode tsi = new Tab_SysInfoShiftMode();
                    uxMainGrid.Children.Add(tsi);
                    sysInfo = tsi;
                }
                else
                {
                    Tab_SysInfoNoShiftMode tsi = new Tab_SysInfoNoShiftMode();
                    uxMainGrid.Children.Add(tsi);
                    sysInfo = tsi;
                }
            }
        }

        private bool canShiftAction = true;
        public static readonly RoutedEvent EvbeNexEvent;

        public Tab_SysInfo()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 重新載入模式
        /// </summary>
        public void ReSetShiftMode()
        {
            // The null check lets this run before any view has been created.
            if (sysInfo != null)
            {
                sysInfo.ReSetShiftMode();
            }
        }
        string processFilePath;
        bool m_bIsPlaying;       
        Settings m_settings;
        bool isStopBW = true;
        public string MenuName
        {
            get { return "SystemInfo"; }
        }

        public void SaveXMLInformation()
        {
        }


        public void SaveSystemDefault()
        {
        }

        public void ChangeSystemValue()
        {
        }

        public void RestoreSystemDefault()
        {
        }

        event RoutedEventHandler Tab_BaseInterface.EvbeNexEvent
        {
            add
            {
                // Handlers attach to the routed event on this element, so they run as that event
                // tunnels through it.
                this.AddHandler(Tab_SysInfo.EvbeNexEvent, value);
            }
            remove
            {
                this.RemoveHandler(Tab_SysInfo.EvbeNexEvent, value);
            }
        }

        static Tab_SysInfo()
        {
            // The static constructor registers the event once for the type, with Tab_BaseInterface
            // as the owner type.
            Tab_SysInfo.EvbeNexEvent = EventManager.RegisterRoutedEvent(
                "Tab_SysInfo", 
                RoutingStrategy.Tunnel, 
                typeof(RoutedEventHandler), 
                typeof(Tab_BaseInterface));

        }

        public string ProcessFilePath
        {
            get { return this.processFilePath; }
            set { this.processFilePath = value; }
        }      

        public bool M_bIsPlaying
        {
            get { return this.m_bIsPlaying; }
            set { this.m_bIsPlaying = value; }
        }  
          

        public Settings Settings
        {
            get { return this.m_settings; }
            set
            {
                this.m_settings = value;
            }
        }
    }
}
