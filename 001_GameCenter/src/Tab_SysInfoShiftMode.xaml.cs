using System;
using System.Windows;
using System.Windows.Controls;

namespace GameCenter
{
    /// <summary>
    /// The shift modes, with the main window's current one marked; each button's Tag names its
    /// mode.
    /// </summary>
    public partial class Tab_SysInfoShiftMode : UserControl, Tab_SysInfoShiftModeInterFace
    {
        private bool isStopBW = true;

        public bool IsStopBW
        {
            get { return isStopBW; }
            set { isStopBW = value; }
        }

        public Tab_SysInfoShiftMode()
        {
            InitializeComponent();
        }

        public void ReSetShiftMode()
        {
            string currentShiftType = ((MainWindow)Application.Current.MainWindow).CurrentShiftType.ToString();
            foreach (RadioButton radioButton in uxModeStackPanel.Children)
            {
                radioButton.IsChecked = (string)radioButton.Tag == currentShiftType;
            }
        }

        /// <summary>
        /// Setting the main window's mode shows the OSD and marks the mode here again.
        /// </summary>
        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            ((MainWindow)Application.Current.MainWindow).CurrentShiftType =
                (MainWindow.ShiftType)Enum.Parse(typeof(MainWindow.ShiftType), (string)((RadioButton)sender).Tag);
        }
    }
}
