/*
 * Unit button showing "/℉", drawn with colours instead of images. The grid background uses the
 * Mouse brushes and the text uses the Text brushes, switched on hover and by the IMainItem
 * methods. FocusItem does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace GameCenter.MainWindowObjcet
{
    public class TempUnitButton : MainItem, IMainItem
    {
        public TempUnitButton()
        {
            uxTextTextBlock.FontWeight = FontWeights.Bold;
            // These are the shared brush instances, so colours setStyle assigns later for the
            // TempUnit style appear without reassignment.
            uxChangeColorGrid.Background = MouseNormalColorBrush;
            uxTextTextBlock.Foreground = TextNormalColorBrush;
            uxTextTextBlock.FontFamily = new FontFamily("Arial");
            uxTextTextBlock.FontSize = 22;
            // Written to the text block directly, so the Text property does not hold this string.
            uxTextTextBlock.Text = "/℉";
            uxChangeColorGrid.MouseEnter += new MouseEventHandler(uxChangeColorGrid_MouseEnter);
            uxChangeColorGrid.MouseLeave += new MouseEventHandler(uxChangeColorGrid_MouseLeave);
        }

        private void uxChangeColorGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            uxChangeColorGrid.Background = MouseNormalColorBrush;
            uxTextTextBlock.Foreground = TextNormalColorBrush;
        }

        private void uxChangeColorGrid_MouseEnter(object sender, MouseEventArgs e)
        {
            uxChangeColorGrid.Background = MouseOverColorBrush;
            uxTextTextBlock.Foreground = TextOverColorBrush;
        }

        public void SetFocus_True()
        {
            uxChangeColorGrid.Background = MouseSelectColorBrush;
            uxTextTextBlock.Foreground = TextSelectColorBrush;
        }

        public void SetFocus_False()
        {
            // Unfocusing shows the over colours, not the normal ones, until the mouse next leaves
            // the grid.
            uxChangeColorGrid.Background = MouseOverColorBrush;
            uxTextTextBlock.Foreground = TextOverColorBrush;
        }

        public void FocusItem()
        {
        }
    }
}
