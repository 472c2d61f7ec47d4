/*
 * Shows a brief on-screen indicator of the current shift mode. Setting CurrentShiftType calls
 * changeImage and replays the show storyboard. changeImage greys every mode label, then picks the
 * image and highlights the label for the active mode, or replaces the label row with a single text
 * block when the mode is None. The constructor loads the bitmaps and storyboard, sizes and places
 * the window, and repeats that layout on every system user preference change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using Forms = System.Windows.Forms;

namespace GameCenter
{
    public partial class OSD_Window : Window
    {
        BitmapImage bitmapSport = new BitmapImage();
        BitmapImage bitmapComfort = new BitmapImage();
        BitmapImage bitmapGreen = new BitmapImage();
        BitmapImage bitmapDCMode = new BitmapImage();
        Storyboard sbShow = new Storyboard();

        SolidColorBrush greenModeColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 103, 188, 4));//绿色模式
        SolidColorBrush comfortModeColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 239, 190, 29));//舒适模式
        SolidColorBrush sportModeColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 229, 8, 17));//动力模式
        SolidColorBrush normalColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 113, 112, 113));

        private MainWindow.ShiftType m_currentShiftType = MainWindow.ShiftType.ComfortMode;
        public MainWindow.ShiftType CurrentShiftType
        {
            get
            {
                return m_currentShiftType;
            }
            set
            {
                m_currentShiftType = value;
                // changeImage reads the main window's CurrentShiftType rather than the value just
                // stored, so the display follows the main window.
                changeImage();
                // Restarts the show animation on every set, even if the mode is unchanged. This
                // window is its containing object, where its target's name is found.
                sbShow.Begin(this);
            }
        }

        public OSD_Window()
        {
            InitializeComponent();
            bitmapSport.BeginInit();
            bitmapSport.UriSource = new Uri("images/shift_osd_sport_on.png", UriKind.Relative);
            bitmapSport.EndInit();

            bitmapComfort.BeginInit();
            bitmapComfort.UriSource = new Uri("images/shift_osd_comfort_on.png", UriKind.Relative);
            bitmapComfort.EndInit();

            bitmapGreen.BeginInit();
            bitmapGreen.UriSource = new Uri("images/shift_osd_green_on.png", UriKind.Relative);
            bitmapGreen.EndInit();

            bitmapDCMode.BeginInit();
            bitmapDCMode.UriSource = new Uri("images/shift_osd_dc.png", UriKind.Relative);
            bitmapDCMode.EndInit();

            sbShow = (Storyboard)this.FindResource("ShowStoryboard");
            // SystemEvents is static, so this window stays referenced for as long as the handler
            // remains attached.
            Microsoft.Win32.SystemEvents.UserPreferenceChanged += new Microsoft.Win32.UserPreferenceChangedEventHandler(SystemEvents_UserPreferenceChanged);
            SizeChange();
        }

        public void changeImage()
        {
            // The cast needs every child of uxTextMainGrid to be a TextBlock; any other element
            // throws InvalidCastException.
            foreach (TextBlock x in uxTextMainGrid.Children)
            {
                x.Foreground = normalColor;

            }
            // A mode outside these four cases leaves the image and visibility unchanged and every
            // label grey.
            switch (((MainWindow)Application.Current.MainWindow).CurrentShiftType)
            {
                case MainWindow.ShiftType.SportMode:
                    uxShowOnOrOffImage.Source = bitmapSport;
                    uxSportTB.Foreground = sportModeColor;
                    uxTextMainGrid.Visibility = Visibility.Visible;
                    uxTextBlock.Visibility = Visibility.Hidden;
                    break;
                case MainWindow.ShiftType.ComfortMode:
                    uxShowOnOrOffImage.Source = bitmapComfort;
                    uxComfortTB.Foreground = comfortModeColor;
                    uxTextMainGrid.Visibility = Visibility.Visible;
                    uxTextBlock.Visibility = Visibility.Hidden;
                    break;
                case MainWindow.ShiftType.GreenMode:
                    uxShowOnOrOffImage.Source = bitmapGreen;
                    uxGreenTB.Foreground = greenModeColor;
                    uxTextMainGrid.Visibility = Visibility.Visible;
                    uxTextBlock.Visibility = Visibility.Hidden;
                    break;
                case MainWindow.ShiftType.None:
                    uxShowOnOrOffImage.Source = bitmapDCMode;
                    uxTextMainGrid.Visibility = Visibility.Hidden;
                    uxTextBlock.Visibility = Visibility.Visible;
                    break;
            }
        }
        void SystemEvents_UserPreferenceChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e)
        {
            SizeChange();
        }

        void SizeChange()
        {
            double screenWidth = 0, screenHeight = 0, formerX, formerY, XSet, YSet;
            System.Drawing.Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            screenWidth = rect.Width;
            screenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            formerX = SystemParameters.PrimaryScreenWidth;
            formerY = SystemParameters.PrimaryScreenHeight;

            // XSet and YSet are the ratio of the Forms screen size to the WPF screen size, the
            // factor between the two units.
            XSet = screenWidth / formerX;
            YSet = screenHeight / formerY;
            // Scales a 380x140 layout designed for 1920x1080, then divides by the factor to get
            // WPF units: for 2560x1440 reported to WPF as 1706.67x960 (factor 1.5), Width = 380 ×
            // 1.3333 / 1.5 ≈ 337.8, which is 506.7 in screen units, the same as 380 × 2560 / 1920.
            this.Width = 380 * (screenWidth / 1920) / XSet;
            this.Height = 140 * (screenHeight / 1080) / YSet;
            // Centres the window horizontally; Top leaves its bottom edge 0.77 window heights
            // above the bottom of the screen.
            Left = (formerX - this.Width) / 2;
            Top = formerY - this.Height * 1.77;
        }

    }
}
