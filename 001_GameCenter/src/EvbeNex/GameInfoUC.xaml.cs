/*
 * Shows one game list entry: setting GameName writes the text block, setting FilePath loads that
 * file's associated icon into the image, and IsChecked mirrors the checkbox. The constructor
 * fetches the load storyboard from the control's resources so that beginStoryBoard can replay it.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Forms = System.Windows.Forms;

namespace GameCenter.EvbeNex
{
    public partial class GameInfoUC : UserControl
    {
        string gameName;

        public string GameName
        {
            get { return gameName; }
            set
            {
                gameName = value;
                this.uxGameNameTextBlock.Text = gameName;
            }
        }

        string filePath;
        public string FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                // ExtractAssociatedIcon throws when the path does not name an existing file, and
                // by then the field already holds the new path while the old icon stays on screen.
                System.Drawing.Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(filePath);
                uxIconImage.Source = SearchForCompanylnk.ChangeIconToImageSource(icon);
                icon.Dispose();
            }
        }
        bool isChecked = false;

        public bool IsChecked
        {
            get 
            {
                // The checkbox, not the field, is authoritative; Value throws if the checkbox's
                // IsChecked is null.
                isChecked = uxCheckBox.IsChecked.Value;
                if (!isChecked)
                {
                    isChecked = false;
                }
                return isChecked;
            }
            set { isChecked = value;
            uxCheckBox.IsChecked = value; }
        }

        Storyboard sb = new Storyboard();

        public GameInfoUC()
        {
            InitializeComponent();
            // Replaces the empty storyboard made by the field initializer with the one defined in
            // XAML; FindResource throws if that key is absent.
            sb = (Storyboard)this.FindResource("uxLoadStoryboard");
        }
        public void beginStoryBoard()
        {
            sb.Begin();
        }
    }

}
