using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GameCenter
{
    /// <summary>
    /// A launcher tile of Tab_Keyboard: a file's icon and name, or the add tile while it has no Tag.
    /// </summary>
    public partial class utilitySubUC : UserControl
    {
        private bool isFocus = false;
        private bool isClick = false;
        private bool isMainApp = false;

        public bool IsFocus
        {
            get { return isFocus; }
            set { isFocus = value; }
        }

        public bool IsClick
        {
            get { return isClick; }
            set { isClick = value; }
        }

        public bool IsMainApp
        {
            get { return isMainApp; }
            set { isMainApp = value; }
        }

        public utilitySubUC()
        {
            InitializeComponent();
            uxCloseImage.FunctionStyleButton = MainWindowObjcet.FunctionStyle.UtilityClose;
        }

        /// <summary>
        /// A filled tile shows its close button while the pointer is over it. Main-app tiles and
        /// the add tile keep theirs hidden, so they can't be removed.
        /// </summary>
        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            if (Tag != null && !isMainApp)
            {
                uxCloseImage.Visibility = Visibility.Visible;
            }
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            uxCloseImage.Visibility = Visibility.Hidden;
        }
    }
}
