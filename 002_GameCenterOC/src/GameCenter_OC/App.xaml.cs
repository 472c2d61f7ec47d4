/*
 * Starts the hidden window only when command-line arguments are given, joining them with single
 * spaces into the title of the window it reports to; for example, the arguments Game and Center
 * give "Game Center". With no arguments it shuts down.
 */
using GameCenter;

namespace GameCenter_OC {
    /// <summary>
    ///     App.xaml 的互動邏輯
    /// </summary>
    public partial class App {
        private void Application_Startup(object sender, System.Windows.StartupEventArgs e) {
            if ( e.Args.Length <= 0 ) {
                Shutdown();
                return;
            }
            string windowTitle = "";
            int count = 0;
            bool hasMoreArgs = true;
            do {
                windowTitle += e.Args[count];
                count++;
                if ( e.Args.Length <= count )
                    hasMoreArgs = false;
                else
                    windowTitle += " ";
            } while ( hasMoreArgs );
            var mainWindow = new MainWindow();
            mainWindow.WindowTitle = windowTitle;
            mainWindow.Show();
        }
    }
}
