using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using GameCenter.MainWindowObjcet;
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
            foreach (Tab_BaseInterface tab in new Tab_BaseInterface[] { tabSysInfo, tabKeyboard, new Tab_PowerBoost(false) })
            {
                tab.Settings = settings;
                tab.EvbeNexEvent += Tab_EvbeNexEvent;
                MenuItemButton item = new MenuItemButton { FunctionStyleButton = FunctionStyle.MenuItem, Text = tab.MenuName, Height = 60 };
                item.Tag = new Tab { TabName = tab.MenuName, UserControl = tab };
                item.MouseLeftButtonDown += MenuItem_MouseLeftButtonDown;
                item.MouseLeftButtonUp += MenuItem_MouseLeftButtonUp;
                uxMenuStackPanel.Children.Add(item);
            }
            // Shift works on AC power only; the panel must exist before the mode is marked in it.
            bool isOnAC = Forms.SystemInformation.PowerStatus.PowerLineStatus == Forms.PowerLineStatus.Online;
            tabSysInfo.CanShiftAction = isOnAC;
            CurrentShiftType = isOnAC ? ShiftType.ComfortMode : ShiftType.None;
            MenuItemButton first = (MenuItemButton)uxMenuStackPanel.Children[0];
            first.IsFocus = true;
            uxTabContentControl.Content = ((Tab)first.Tag).UserControl;
            uxCloseButton.FunctionStyleButton = FunctionStyle.Close;
        }

        private void MenuItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MenuItemButton item = (MenuItemButton)sender;
            item.IsFocus = true;
            item.IsClick = true;
        }

        /// <summary>
        /// Shows the item's tab only when the press began on it; a press that left the item has
        /// already been undone by its leave handler.
        /// </summary>
        private void MenuItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            MenuItemButton item = (MenuItemButton)sender;
            if (!item.IsFocus)
            {
                return;
            }
            item.IsClick = false;
            foreach (MenuItemButton other in uxMenuStackPanel.Children)
            {
                if (other != item)
                {
                    other.IsFocus = false;
                }
            }
            uxTabContentControl.Content = ((Tab)item.Tag).UserControl;
        }

        private void uxCloseButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            uxCloseButton.IsFocus = true;
        }

        /// <summary>
        /// Closing the main window ends the program (ShutdownMode OnMainWindowClose).
        /// </summary>
        private void uxCloseButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (uxCloseButton.IsFocus)
            {
                Close();
            }
        }

        private void Tab_EvbeNexEvent(object sender, RoutedEventArgs e)
        {
            Process.Start(((Tab_BaseInterface)sender).ProcessFilePath);
        }
    }
}
