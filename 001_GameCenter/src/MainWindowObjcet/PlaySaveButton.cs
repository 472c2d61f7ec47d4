/*
 * Save button with a disabled state. While IsDisable is true it shows the focus image with the
 * over brush and ignores hover; once enabled, hover switches between the over and normal images.
 * Leaving also drops focus through the IsFocus setter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GameCenter.MainWindowObjcet
{
    public class PlaySaveButton : MainItem, IMainItem
    {
        public bool IsDisable 
        { 
            get { return isDisable; }
            set
            {
                isDisable = value;

                // Repaints at once for either value and leaves IsFocus unchanged.
                if (isDisable)
                {
                    uxShowImage.Source = MouseFocus;
                    uxTextTextBlock.Foreground = MouseOverColorBrush;
                }
                else
                {
                    uxShowImage.Source = MouseNormal;
                    uxTextTextBlock.Foreground = MouseNormalColorBrush;
                }
            }
        }

        /// <summary>
        /// Starts true, matching the PlaySave case in setStyle, which also begins on the focus
        /// image with the over brush.
        /// </summary>
        private bool isDisable = true;

        public PlaySaveButton()
        {
            uxTextTextBlock.FontWeight = MouseNormalFontWeight;
            uxChangeColorGrid.MouseEnter += new MouseEventHandler(uxChangeColorGrid_MouseEnter);
            uxChangeColorGrid.MouseLeave += new MouseEventHandler(uxChangeColorGrid_MouseLeave);
        }

        private void uxChangeColorGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            // Runs before the enabled check, so a focused item gets SetFocus_False's normal look.
            // When the button is disabled, that normal look stays.
            if (IsFocus)
            { 
                IsFocus = false; 
            }

            if (!isDisable)
            {
                uxShowImage.Source = MouseNormal;
                uxTextTextBlock.Foreground = MouseNormalColorBrush;
            }
        }

        private void uxChangeColorGrid_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!isDisable)
            {
                uxShowImage.Source = MouseOver;
                uxTextTextBlock.Foreground = MouseNormalColorBrush;
            }
        }

        public void SetFocus_True()
        {
            uxShowImage.Source = MouseSelect;
            uxTextTextBlock.Foreground = MouseSelectColorBrush;
        }

        public void SetFocus_False()
        {
            uxShowImage.Source = MouseNormal;
            uxTextTextBlock.Foreground = MouseNormalColorBrush;
        }

        public void FocusItem()
        {
            // Shows the hover look, since this class uses MouseFocus for its disabled state.
            uxShowImage.Source = MouseOver;
            uxTextTextBlock.Foreground = MouseNormalColorBrush;
        }
    }
}
