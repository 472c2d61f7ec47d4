/*
 * Menu entry that changes image, text weight and text colour together. While unfocused, hover
 * shows the over image and brush and leaving resets to normal. The IMainItem methods apply the
 * select, normal or focus look, and IsClick with IsFocus lets leaving a clicked, focused item drop
 * its focus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GameCenter.MainWindowObjcet
{
    public class MenuItemButton : MainItem , IMainItem
    {
        public MenuItemButton()
        {
            // The weight is copied as it stands at construction. The brush is the shared instance,
            // so colours setStyle assigns later still show.
            uxTextTextBlock.FontWeight = MouseNormalFontWeight;
            uxTextTextBlock.Foreground = MouseNormalColorBrush;
            uxChangeColorGrid.MouseEnter += new MouseEventHandler(uxChangeColorGrid_MouseEnter);
            uxChangeColorGrid.MouseLeave += new MouseEventHandler(uxChangeColorGrid_MouseLeave);
        }

        private void uxChangeColorGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!IsFocus)
            {
                IsClick = false;
                uxShowImage.Source = MouseNormal;
                uxTextTextBlock.FontWeight = MouseNormalFontWeight;
                uxTextTextBlock.Foreground = MouseNormalColorBrush;
            }
            else
            {
                // Only a focused item that was clicked loses focus here. Setting IsFocus false
                // calls SetFocus_False, restoring the normal image, weight and colour.
                if (IsClick)
                {
                    IsClick = false;
                    IsFocus = false;
                }
            }
        }

        private void uxChangeColorGrid_MouseEnter(object sender, MouseEventArgs e)
        {
            // A focused item keeps its select look on hover; the text keeps the normal weight and
            // only its colour changes.
            if (!IsFocus)
            {
                uxShowImage.Source = MouseOver;
                uxTextTextBlock.FontWeight = MouseNormalFontWeight;
                uxTextTextBlock.Foreground = MouseOverColorBrush;
            }
        }

        public void SetFocus_True()
        {
            uxShowImage.Source = MouseSelect;
            uxTextTextBlock.FontWeight = MouseSelectFontWeight;
            uxTextTextBlock.Foreground = MouseSelectColorBrush;
        }

        public void SetFocus_False()
        {
            uxShowImage.Source = MouseNormal;
            uxTextTextBlock.FontWeight = MouseNormalFontWeight;
            uxTextTextBlock.Foreground = MouseNormalColorBrush;
        }

        public void FocusItem()
        {
            uxShowImage.Source = MouseFocus;
            uxTextTextBlock.FontWeight = MouseSelectFontWeight;
            uxTextTextBlock.Foreground = MouseSelectColorBrush;
        }
    }//MenuItemButton Class
}//Close NameSpace
