/*
 * Image-only button: hovering shows the over image unless the item is focused, and leaving resets
 * it through the IsFocus setter. The IMainItem methods show the select, normal or focus image. All
 * of these images come from MainItem, where setStyle fills them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GameCenter.MainWindowObjcet
{
    public class BaseButton : MainItem, IMainItem
    {
        public BaseButton()
        {
            uxChangeColorGrid.MouseEnter += new MouseEventHandler(uxChangeColorGrid_MouseEnter);
            uxChangeColorGrid.MouseLeave += new MouseEventHandler(uxChangeColorGrid_MouseLeave);
        }

        private void uxChangeColorGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            // Assigning false runs the IsFocus setter, which calls SetFocus_False and restores the
            // normal image. A focused item keeps its look.
            if (!IsFocus)
            {
                IsFocus = false;
            }
        }

        private void uxChangeColorGrid_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!IsFocus)
            {
                uxShowImage.Source = MouseOver;
            }
        }

        public void SetFocus_True()
        {
            uxShowImage.Source = MouseSelect;
        }

        public void SetFocus_False()
        {
            uxShowImage.Source = MouseNormal;
        }

        public void FocusItem()
        {
            uxShowImage.Source = MouseFocus;
        }
    }//BaseButton Class
}//Close NameSpace
