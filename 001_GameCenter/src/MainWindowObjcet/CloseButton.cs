/*
 * Close-style button whose hover image follows the mouse whatever the focus, so leaving restores
 * the normal image even while focused. The IMainItem methods set the select, normal or focus
 * images.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GameCenter.MainWindowObjcet
{
    public class CloseButton : MainItem , IMainItem
    {
        public CloseButton()
        {
            uxChangeColorGrid.MouseEnter += new MouseEventHandler(uxChangeColorGrid_MouseEnter);
            uxChangeColorGrid.MouseLeave += new MouseEventHandler(uxChangeColorGrid_MouseLeave);
        }

        private void uxChangeColorGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            uxShowImage.Source = MouseNormal;
        }

        private void uxChangeColorGrid_MouseEnter(object sender, MouseEventArgs e)
        {
            uxShowImage.Source = MouseOver;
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
            // The Close case in setStyle loads no focus image, so this shows whatever MouseFocus
            // was given through its property, or null.
            uxShowImage.Source = MouseFocus;
            uxTextTextBlock.Foreground = MouseOverColorBrush;
        }
    }//CloseButton Class
}//Close NameSpace
