using System.Windows;
using System.Windows.Input;

namespace GameCenter
{
    public partial class ShowIcon
    {
        public ShowIcon()
        {
            InitializeComponent();
            // The control's named elements exist only after InitializeComponent runs, so the
            // handlers are attached after it; only a press on uxShowGrid triggers the pressed
            // image, while hover reacts to the whole control.
            this.uxShowGrid.MouseLeftButtonDown += this.uxShowGrid_MouseLeftButtonDown;
            this.MouseEnter += this.ShowIcon_MouseEnter;
            this.MouseLeave += this.ShowIcon_MouseLeave;
            this.uxDragonImage.IsVisibleChanged += this.uxDragonImage_IsVisibleChanged;
        }

        /// <summary>
        /// Each of the three state handlers leaves exactly one of the normal, hover and pressed
        /// images visible; nothing handles button release, so the pressed image stays until the
        /// pointer leaves.
        /// </summary>
        private void uxShowGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.uxPressImg.Visibility = Visibility.Visible;
            this.uxNormalImg.Visibility = Visibility.Hidden;
            this.uxOverImg.Visibility = Visibility.Hidden;
        }

        private void uxDragonImage_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // IsVisible also turns false when an ancestor is hidden, which shows uxContentGrid
            // again.
            if (this.uxDragonImage.IsVisible)
            {
                this.uxContentGrid.Visibility = Visibility.Hidden;
            }
            else
            {
                this.uxContentGrid.Visibility = Visibility.Visible;
            }
        }

        private void ShowIcon_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving restores the normal image even after a press.
            this.uxNormalImg.Visibility = Visibility.Visible;
            this.uxPressImg.Visibility = Visibility.Hidden;
            this.uxOverImg.Visibility = Visibility.Hidden;
        }

        private void ShowIcon_MouseEnter(object sender, MouseEventArgs e)
        {
            this.uxOverImg.Visibility = Visibility.Visible;
            this.uxPressImg.Visibility = Visibility.Hidden;
            this.uxNormalImg.Visibility = Visibility.Hidden;
        }
    }
}
