using System.Windows.Controls;

namespace GameCenter
{
    /// <summary>
    /// Stands in the system-info tab while shift can't be used, on battery.
    /// </summary>
    public partial class Tab_SysInfoNoShiftMode : UserControl, Tab_SysInfoShiftModeInterFace
    {
        private bool isStopBW = true;

        public bool IsStopBW
        {
            get { return isStopBW; }
            set { isStopBW = value; }
        }

        public Tab_SysInfoNoShiftMode()
        {
            InitializeComponent();
        }

        /// <summary>
        /// There is no mode to mark.
        /// </summary>
        public void ReSetShiftMode()
        {
        }
    }
}
