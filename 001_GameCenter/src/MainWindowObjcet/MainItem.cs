/*
 * Shared base for the window's buttons: a user control with an image (uxShowImage), a text block
 * and a grid whose mouse enter and leave events the subclasses hook. Setting FunctionStyleButton
 * runs setStyle, which loads the images for that style and recolours the shared brushes.
 * Subclasses then read these images, brushes and font weights to draw their normal, over, select
 * and focus states. IsFocus forwards to the subclass's IMainItem SetFocus_True or SetFocus_False.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GameCenter.MainWindowObjcet
{
    /// <summary>
    /// MainItem.xaml 的互動邏輯
    /// </summary>
    public partial class MainItem : UserControl
    {
        /// <summary>
        /// Write-only; each assignment reruns setStyle, replacing images and recolouring brushes
        /// for the new style.
        /// </summary>
        public FunctionStyle FunctionStyleButton {
            set 
            { 
                functionStyleButton = value;
                setStyle(); 
            }
        }

        public String Text
        {
            get { return text; }
            // Keeps the backing field and the visible text block in step. Writing
            // uxTextTextBlock.Text directly, as TempUnitButton does, leaves this getter returning
            // the old value.
            set { text = value; uxTextTextBlock.Text = value; }
        }

        public bool IsFocus
        {
            get { return isFocus; }
            set 
            { 
                isFocus = value;
                // The cast throws InvalidCastException unless the runtime type implements
                // IMainItem, as all five subclasses here do. The visual change runs even when the
                // value is unchanged, which BaseButton's leave handler uses to reset its image.
                IMainItem mainItem = (IMainItem)this;
                if(isFocus)
                    mainItem.SetFocus_True();
                else
                    mainItem.SetFocus_False();
            }//設定Focus
        }

        /// <summary>
        /// The four state images are filled by setStyle per style. These setters only store the
        /// reference and do not update uxShowImage.
        /// </summary>
        public BitmapImage MouseSelect
        {
            get { return mouseSelect; }
            set { mouseSelect = value; }
        }

        public BitmapImage MouseOver
        {
            get { return mouseOver; }
            set { mouseOver = value; }
        }

        public BitmapImage MouseNormal
        {
            get { return mouseNormal; }
            set { mouseNormal = value; }
        }

        public BitmapImage MouseFocus
        {
            get { return mouseFocus; }
            set { mouseFocus = value; }
        }

        /// <summary>
        /// FontWeight is a struct, so a subclass that copies one into the text block keeps that
        /// value even if the property changes later.
        /// </summary>
        public FontWeight MouseSelectFontWeight
        {
            get {return mouseSelectFontWeight;}
            set { mouseSelectFontWeight = value; }
        }

        public FontWeight MouseOverFontWeight
        {
            get { return mouseOverFontWeight; }
            set { mouseOverFontWeight = value; }
        }

        public FontWeight MouseNormalFontWeight
        {
            get { return mouseNormalFontWeight; }
            set { mouseNormalFontWeight = value; }
        }

        public SolidColorBrush MouseSelectColorBrush
        {
            get { return mouseSelectColorBrush; }
            set { mouseSelectColorBrush = value; }
        }

        public SolidColorBrush MouseOverColorBrush
        {
            get { return mouseOverColorBrush; }
            set { mouseOverColorBrush = value; }
        }

        public SolidColorBrush MouseNormalColorBrush
        {
            get { return mouseNormalColorBrush; }
            set { mouseNormalColorBrush = value; }
        }

        /// <summary>
        /// Text brushes are read only by TempUnitButton, and setStyle sets them only in the
        /// TempUnit case.
        /// </summary>
        public SolidColorBrush TextSelectColorBrush
        {
            get { return textSelectColorBrush; }
            set { textSelectColorBrush = value; }
        }

        public SolidColorBrush TextOverColorBrush
        {
            get { return textOverColorBrush; }
            set { textOverColorBrush = value; }
        }

        public SolidColorBrush TextNormalColorBrush
        {
            get { return textNormalColorBrush; }
            set { textNormalColorBrush = value; }
        }

        /// <summary>
        /// MenuItemButton sets and clears this, using it with IsFocus to decide whether leaving the
        /// item drops focus.
        /// </summary>
        public bool IsClick
        {
            get { return isClick; }
            set { isClick = value; }
        }

        /// <summary>
        /// Has no getter and is read only by setStyle. It stays at the enum's default until
        /// FunctionStyleButton is set.
        /// </summary>
        private FunctionStyle functionStyleButton;

        FontWeight mouseSelectFontWeight;
        FontWeight mouseOverFontWeight;
        FontWeight mouseNormalFontWeight;

        /// <summary>
        /// Brushes are created once, and setStyle only changes their Color. Any element already
        /// holding one of these instances, as a text foreground or grid background, shows the new
        /// colour without being reassigned.
        /// </summary>
        SolidColorBrush mouseSelectColorBrush = new SolidColorBrush();
        SolidColorBrush mouseOverColorBrush = new SolidColorBrush();
        SolidColorBrush mouseNormalColorBrush = new SolidColorBrush();

        SolidColorBrush textSelectColorBrush = new SolidColorBrush();
        SolidColorBrush textOverColorBrush = new SolidColorBrush();
        SolidColorBrush textNormalColorBrush = new SolidColorBrush();

        private String text;

        private bool isFocus = false;

        private BitmapImage mouseNormal;
        private BitmapImage mouseOver;
        private BitmapImage mouseSelect;
        private BitmapImage mouseFocus;

        private bool isClick = false;

        public MainItem()
        {
            // Builds uxShowImage, uxTextTextBlock and uxChangeColorGrid before any subclass
            // constructor hooks their events.
            InitializeComponent();
        }

        private void setStyle()
        {
            // Each case sets only what its button type needs, and unlisted styles change nothing.
            // Switching style can therefore leave images or colours from an earlier style in
            // place.
            switch (functionStyleButton)
            {
                case FunctionStyle.MenuItem:
                    mouseSelect = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/main_menu_select.png", UriKind.Relative));
                    mouseOver = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/main_menu_over.png", UriKind.Relative));
                    mouseNormal = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/main_menu_normal.png", UriKind.Relative));
                    mouseFocus = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/main_menu_focus.png", UriKind.Relative));
                    // Starts the item on its normal image. Cases that skip this step leave
                    // uxShowImage untouched.
                    uxShowImage.Source = mouseNormal;
                    MouseSelectFontWeight = FontWeights.Regular;
                    MouseOverFontWeight = FontWeights.Bold;
                    MouseNormalFontWeight = FontWeights.Regular;

                    // Opaque white for select and over, opaque grey (153,153,153) for normal. The
                    // properties return the same brush objects as the fields, so these are changed
                    // in place.
                    MouseSelectColorBrush.Color = Color.FromArgb(255, 255, 255, 255);
                    MouseOverColorBrush.Color = Color.FromArgb(255, 255, 255, 255);
                    MouseNormalColorBrush.Color = Color.FromArgb(255, 153, 153, 153);

                    uxTextTextBlock.FontSize = 28;
                    break;
                // Close loads no focus image and does not set uxShowImage, so the picture stays
                // empty until a mouse event or focus call assigns one.
                case FunctionStyle.Close:
                    mouseSelect = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/main_close_select.png", UriKind.Relative));
                    mouseOver = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/main_close_over.png", UriKind.Relative));
                    mouseNormal = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/main_close_normal.png", UriKind.Relative));
                    break;
                // TempUnit loads no images; TempUnitButton draws its states with the grid
                // background and text colour, so only the six brushes change.
                case FunctionStyle.TempUnit:
                    mouseSelectColorBrush.Color = Color.FromArgb(255, 0, 0, 0);
                    mouseOverColorBrush.Color = Color.FromArgb(255, 195, 13, 35);
                    mouseNormalColorBrush.Color = Color.FromArgb(255, 0, 0, 0);

                    textSelectColorBrush.Color = Color.FromArgb(255, 195, 13, 35);
                    textOverColorBrush.Color = Color.FromArgb(255, 204, 204, 204);
                    textNormalColorBrush.Color = Color.FromArgb(255, 204, 204, 204);

                    break;
                case FunctionStyle.UtilityClose:
                    mouseSelect = new BitmapImage(new Uri("/Images/utility_delete_select.png", UriKind.Relative));
                    mouseOver = new BitmapImage(new Uri("/Images/utility_delete_over.png", UriKind.Relative));
                    mouseNormal = new BitmapImage(new Uri("/Images/utility_delete_normal.png", UriKind.Relative));
                    break;
                case FunctionStyle.instanctPlay:
                    mouseSelect = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/display and audio_tab_select.png", UriKind.Relative));
                    mouseOver = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/display and audio_tab_over.png", UriKind.Relative));
                    mouseNormal = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/display and audio_tab_normal.png", UriKind.Relative));
                    mouseFocus = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/display and audio_tab_focus.png", UriKind.Relative));
                    uxShowImage.Source = mouseNormal;

                    MouseSelectColorBrush.Color = Color.FromArgb(255, 204, 204, 204);
                    MouseOverColorBrush.Color = Color.FromArgb(255, 255, 255, 255);
                    MouseNormalColorBrush.Color = Color.FromArgb(255, 195, 13, 35);
                    // The text starts with the normal brush, and later colour changes to that
                    // brush reach it because the instance is kept.
                    uxTextTextBlock.Foreground = MouseNormalColorBrush;

                    uxTextTextBlock.FontSize = 22;
                    break;
                case FunctionStyle.PlaySave:
                    mouseSelect = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/display and audio_save_select.png", UriKind.Relative));
                    mouseOver = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/display and audio_save_over.png", UriKind.Relative));
                    mouseNormal = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/display and audio_save_normal.png", UriKind.Relative));
                    mouseFocus = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/display and audio_save_disable.png", UriKind.Relative));
                    
                    MouseSelectColorBrush.Color = Color.FromArgb(255, 195, 13, 35);
                    MouseOverColorBrush.Color = Color.FromArgb(255, 128, 128, 128);
                    MouseNormalColorBrush.Color = Color.FromArgb(255, 255, 255, 255);
                    // PlaySave starts on the focus image with the over brush, the same look
                    // PlaySaveButton.IsDisable shows when true, its default.
                    uxShowImage.Source = mouseFocus;

                    uxTextTextBlock.Foreground = MouseOverColorBrush;

                    uxTextTextBlock.FontSize = 18;
                    break;
                // Only images are set here; brushes, weights and font size keep their earlier
                // values.
                case FunctionStyle.BaseButton:
                    mouseSelect = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/display and audio_mute_select.png", UriKind.Relative));
                    mouseOver = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/display and audio_mute_over.png", UriKind.Relative));
                    mouseNormal = new BitmapImage(new Uri("/Dragon Gaming Center;component/Images/display and audio_mute_normal.png", UriKind.Relative));
                    uxShowImage.Source = mouseNormal;
                    break;
            }
        }//設定Style
    }//Close Class
}//Close NameSpace
