using System.Windows;

namespace GameCenter
{
    /// <summary>
    /// What the main window needs of each tab.
    /// </summary>
    public interface Tab_BaseInterface
    {
        string MenuName { get; }

        void SaveXMLInformation();

        void SaveSystemDefault();

        void ChangeSystemValue();

        void RestoreSystemDefault();

        /// <summary>
        /// The file the tab asks the main window to start through EvbeNexEvent.
        /// </summary>
        string ProcessFilePath { get; set; }

        bool M_bIsPlaying { get; set; }

        Settings Settings { get; set; }

        event RoutedEventHandler EvbeNexEvent;
    }
}
