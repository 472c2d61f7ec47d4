using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using Forms = System.Windows.Forms;

namespace GameCenter
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        public enum ShiftType
        {
            SportMode, ComfortMode, GreenMode, None
        }

        private Tab_SysInfo tabSysInfo = new Tab_SysInfo();
        private OSD_Window osdWindow;
        private ShiftType m_currentShiftType;

        public ShiftType CurrentShiftType
        {
            get { return m_currentShiftType; }
            set
            {
                // OSD_Window reads the mode back from this window, so it is stored first.
                m_currentShiftType = value;
                osdWindow.CurrentShiftType = value;
                osdWindow.Show();
                tabSysInfo.ReSetShiftMode();
            }
        }

        public MainWindow()
        {
            InitializeComponent();
            // Made after this window, which is thereby the application's main window.
            osdWindow = new OSD_Window();
            Settings settings = new Settings();
            Tab_Keyboard tabKeyboard = new Tab_Keyboard();
            tabKeyboard.MainWindow = this;
            List<Tab> tabs = new List<Tab>();
            foreach (Tab_BaseInterface tab in new Tab_BaseInterface[] { tabSysInfo, tabKeyboard, new Tab_PowerBoost(false) })
            {
                tab.Settings = settings;
                tab.EvbeNexEvent += Tab_EvbeNexEvent;
                tabs.Add(new Tab { TabName = tab.MenuName, UserControl = tab });
            }
            // Shift works on AC power only; the panel must exist before the mode is marked in it.
            bool isOnAC = Forms.SystemInformation.PowerStatus.PowerLineStatus == Forms.PowerLineStatus.Online;
            tabSysInfo.CanShiftAction = isOnAC;
            CurrentShiftType = isOnAC ? ShiftType.ComfortMode : ShiftType.None;
            uxTabListBox.ItemsSource = tabs;
            uxTabListBox.SelectedIndex = 0;
        }

        private void Tab_EvbeNexEvent(object sender, RoutedEventArgs e)
        {
            Process.Start(((Tab_BaseInterface)sender).ProcessFilePath);
        }
    }
}
