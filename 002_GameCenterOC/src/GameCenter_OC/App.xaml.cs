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
            string s = "";
            int count = 0;
            bool flag = true;
            do {
                s += e.Args[count];
                count++;
                if ( e.Args.Length <= count )
                    flag = false;
                else
                    s += " ";
            } while ( flag );
            var mainWindow = new MainWindow();
            mainWindow.WindowTitle = s;
            mainWindow.Show();
        }
    }
}
