/*
 * Shows a keyboard tab as a wrap panel of up to nine 180x200 tiles, each holding a program or file
 * path in its Tag. On every Loaded, SaveSystemDefault rebuilds the tiles from the MainApp and
 * UserApp nodes of the settings, appends an empty add tile while there are fewer than nine, and
 * starts a background worker whose work is marshalled back onto the UI thread to load icons.
 * Releasing the add tile opens a file picker and turns that tile into a user tile; releasing any
 * other tile assigns ProcessFilePath, which raises the tunnelling EvbeNexEvent. Adding, removing
 * or unloading writes the tiles back through SaveXMLInformation and then Settings.SaveSetting, so
 * the Settings property must be set before the control loads.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameCenter
{
    /// <summary>
    /// Tab_Keyboard.xaml 的互動邏輯
    /// </summary>
    public partial class Tab_Keyboard : UserControl, Tab_BaseInterface
    {
        #region var
        #region Interface
        /// <summary>
        /// Supplied from outside through the Settings property; Loaded, Unloaded and every add or
        /// remove dereference it.
        /// </summary>
        private Settings m_settings;
        private Window mainWindow;
        /// <summary>
        /// Registered once in the static constructor and raised each time ProcessFilePath is
        /// assigned.
        /// </summary>
        public static readonly RoutedEvent EvbeNexEvent;
        private string processFilePath;
        /// <summary>
        /// Only read and written through M_bIsPlaying; nothing else in this class uses it.
        /// </summary>
        private bool m_bIsPlaying;
        #endregion

        /// <summary>
        /// Owner window for the file picker opened from the add tile.
        /// </summary>
        public Window MainWindow
        {
            get { return mainWindow; }
            set { mainWindow = value; }
        }
        /// <summary>
        /// True while the control is loaded. The icon loop checks it before each tile, and Unloaded
        /// clears it.
        /// </summary>
        public bool IsStopBW
        {
            get { return isStopBW; }
            set { isStopBW = value; }
        }

        /// <summary>
        /// MainApp entries read from settings, kept even when their file is missing, so that
        /// SaveXMLInformation writes every one back unchanged.
        /// </summary>
        List<GameInfo> games = new List<GameInfo>();
        string startMenuFolder = (Environment.GetEnvironmentVariable("ProgramData")
                    + "\\Microsoft\\Windows\\Start Menu\\Programs");
        /// <summary>
        /// Cancellation is enabled in the constructor. Only DoWork is wired; no completion handler
        /// is attached.
        /// </summary>
        public BackgroundWorker bw = new BackgroundWorker();
        private bool isStopBW = true;
        #endregion

        #region Tab_BaseInterface 成員

        public Tab_Keyboard()
        {
            InitializeComponent();
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork);
        }
        /// <summary>
        /// The whole loop runs inside Dispatcher.Invoke, so the worker thread only waits while the
        /// tiles are read and their icons set on the UI thread. Tiles with a null Tag, such as the
        /// add tile, are skipped. Each loaded icon is followed by Refresh and a 10 ms sleep.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                int count = uxContentWrapPanel.Children.Count;
                for (int i = 0; i < count; i++)
                {
                    if (IsStopBW)
                    {
                        utilitySubUC subUC = uxContentWrapPanel.Children[i] as utilitySubUC;
                        if (subUC.Tag != null)
                        {
                            string filePath = subUC.Tag.ToString();
                            if (!string.IsNullOrWhiteSpace(filePath))
                            {
                                ImageIcon(filePath, ref subUC);
                            }
                            this.Refresh();
                            Thread.Sleep(10);
                        }
                    }
                    else
                    {
                        bw.CancelAsync();
                    }
                }
            }));
        }
        /// <summary>
        /// Marks the tab as active before the rebuild starts the icon worker.
        /// </summary>
        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
            isStopBW = true;
            SaveSystemDefault();
        }

        /// <summary>
        /// Clears the flag before saving so the icon loop stops touching tiles. SaveXMLInformation
        /// fills the settings nodes first, and SaveSetting then persists them.
        /// </summary>
        private void UserControl_Unloaded_1(object sender, RoutedEventArgs e)
        {
            isStopBW = false;
            bw.CancelAsync();
            SaveXMLInformation();
            m_settings.SaveSetting();
        }
        /// <summary>
        /// The sender is a tile's uxShowGrid, and the tile is two parents up. IsFocus lets the
        /// matching release handler act only when the press began on the same tile.
        /// </summary>
        private void uxIconImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            utilitySubUC utilitySubUC = ((Grid)((Grid)sender).Parent).Parent as utilitySubUC;
            utilitySubUC.IsFocus = true;
            utilitySubUC.IsClick = true;
        }
        /// <summary>
        /// Marks the close button as pressed. Its release handler removes the tile only while this
        /// flag is set.
        /// </summary>
        private void uxCloseImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            MainWindowObjcet.CloseButton closeButton = sender as MainWindowObjcet.CloseButton;
            closeButton.IsFocus = true;
        }
        /// <summary>
        /// Builds the trailing empty tile: no Tag, close button hidden, add image left as the
        /// tile's default. Its Tag stays null until the picker fills it, which is how the icon loop
        /// and SaveXMLInformation recognise it.
        /// </summary>
        private utilitySubUC addUtilitySubUC()
        {
            utilitySubUC utilitySubUC = new utilitySubUC();
            utilitySubUC.Width = 180;
            utilitySubUC.Height = 200;
            utilitySubUC.uxCloseImage.Visibility = Visibility.Hidden;
            utilitySubUC.uxShowGrid.MouseLeftButtonDown += new MouseButtonEventHandler(uxIconImage_MouseDown);
            // A release either opens the picker or launches the tile.
            utilitySubUC.uxShowGrid.MouseLeftButtonUp += new MouseButtonEventHandler(utilityUCdefault_MouseLeftButtonUp);
            return utilitySubUC;
        }
        private void utilityUC_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            utilitySubUC utilitySubUC = sender as utilitySubUC;
            utilitySubUC.IsFocus = true;
        }
        /// <summary>
        /// indexIcon is passed by value, so the assignment inside stays local. The first icon of
        /// the file goes through IconExtractor.SplitIcon. Any exception on that path falls back to
        /// the shell's associated icon for the file.
        /// </summary>
        private void exeIcon(String filePath, Icon indexIcon, ref Icon splitIcons)
        {
            try
            {
                using (IconExtractor iconExtractor = new IconExtractor(filePath))
                {
                    indexIcon = iconExtractor.GetIcon(0);
                }
                splitIcons = IconExtractor.SplitIcon(indexIcon);
                indexIcon.Dispose();

            }
            catch
            {
                splitIcons = Icon.ExtractAssociatedIcon(filePath);
            }
        }
        /// <summary>
        /// Picks an icon source by extension. A .lnk is resolved to its target through a Windows
        /// Script Host shell object, and an .exe goes straight to exeIcon. Any other file gets the
        /// converter's jumbo image. The result lands in util_Image.uxIconImage.
        /// </summary>
        private void ImageIcon(string filePath, ref utilitySubUC util_Image)
        {
            Icon indexIcon = null;
            Icon splitIcons = null;
            bool isBreak = false;
            // The comparison is lower-cased, so ".LNK" and ".lnk" take the same branch.
            string ext = Path.GetExtension(filePath).ToLower();
            string icoFile = filePath;
            switch (ext)
            {
                case ".lnk":
                    {
                        try
                        {
                            Type WshShellType = Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"));
                            IWshRuntimeLibrary.WshShell WshShell = (IWshRuntimeLibrary.WshShell)Activator.CreateInstance(WshShellType);
                            IWshRuntimeLibrary.IWshShortcut lnk = (IWshRuntimeLibrary.IWshShortcut)WshShell.CreateShortcut(filePath);
                            // If the shortcut cannot be read, the .lnk path itself is used as the
                            // icon source.
                            icoFile = lnk.TargetPath;

                        }
                        catch
                        {
                            icoFile = filePath;
                        }
                        // With a missing target, splitIcons stays null. The conversion below then
                        // throws, and its catch uses the shortcut file's own associated icon.
                        if (!File.Exists(icoFile))
                        {
                            break;
                        }

                        exeIcon(icoFile, indexIcon, ref splitIcons);
                        break;
                    }
                case ".exe":
                    {
                        exeIcon(icoFile, indexIcon, ref splitIcons);
                        break;
                    }

                default:
                    {
                        FileToIconConverter fileIcon = new FileToIconConverter();
                       
                        // When the converter does not report IssmallSize, this jumbo image is kept
                        // and isBreak skips the conversion below. Otherwise it is replaced by the
                        // associated icon.
                        util_Image.uxIconImage.Source = fileIcon.addToDic(icoFile, FileToIconConverter.IconSize.jumbo);
                        if (fileIcon.IssmallSize == true)
                        {
                            splitIcons = Icon.ExtractAssociatedIcon(filePath);
                        }
                        else
                        {
                            isBreak = true;
                        }
                        break;
                    }
            }
            if (!isBreak)
            {
                try
                {
                    // If conversion fails, including when splitIcons is null, the catch takes the
                    // associated icon of the original path, not of a resolved shortcut target.
                    util_Image.uxIconImage.Source = ChangeIconToImageSource(splitIcons);
                }
                catch
                {
                    splitIcons = Icon.ExtractAssociatedIcon(filePath);
                    util_Image.uxIconImage.Source = ChangeIconToImageSource(splitIcons);
                }
                // The image source holds its own copy of the pixels.
                splitIcons.Dispose();
            }
        }
        /// <summary>
        /// Reached only through utilityUCdefault_MouseLeftButtonUp when the add image is visible.
        /// It turns the empty add tile into a user tile in place.
        /// </summary>
        private void utilityUC_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            utilitySubUC utilitySubUC = sender as utilitySubUC;
            if (!utilitySubUC.IsFocus)
            {
                return;
            }
            // Each folder in this chain is created only if missing, before the dialog is shown.
            string varDir = @"C:\Windows\System32\Config";
            if (!Directory.Exists(varDir))
            {
                Directory.CreateDirectory(varDir);
            }
            varDir = @"C:\Windows\System32\Config\systemprofile";
            if (!Directory.Exists(varDir))
            {
                Directory.CreateDirectory(varDir);
            }
            varDir = @"C:\Windows\System32\Config\systemprofile\Desktop";
            if (!Directory.Exists(varDir))
            {
                Directory.CreateDirectory(varDir);
            }

            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.InitialDirectory = (Environment.GetEnvironmentVariable("ProgramData")
                + "\\Microsoft\\Windows\\Start Menu\\Programs");
            openFileDialog.Multiselect = false;
            // With DereferenceLinks off, choosing a shortcut returns the .lnk path itself.
            // ImageIcon then resolves that path and the Tag stores it.
            openFileDialog.DereferenceLinks = false;

            bool? result = openFileDialog.ShowDialog(mainWindow);
            string path = "";
            if (result == true)
            {
                path = openFileDialog.FileName;
            }
            if (!string.IsNullOrWhiteSpace(path))
            {
                ImageIcon(path, ref utilitySubUC);
                utilitySubUC.uxAddImage.Visibility = Visibility.Hidden;
                utilitySubUC.uxIconImage.Visibility = Visibility.Visible;
                utilitySubUC.uxCloseImage.Visibility = Visibility.Hidden;
                utilitySubUC.Tag = path;
                utilitySubUC.uxInfoTextBlock.Text = Path.GetFileNameWithoutExtension(path);
                utilitySubUC.uxCloseImage.MouseLeftButtonDown += new MouseButtonEventHandler(uxCloseImage_MouseDown);
                utilitySubUC.uxCloseImage.MouseLeftButtonUp += new MouseButtonEventHandler(uxCloseImage_MouseLeftButtonUp);
                utilitySubUC.uxShowGrid.MouseLeftButtonDown += new MouseButtonEventHandler(uxIconImage_MouseDown);
                utilitySubUC.uxShowGrid.MouseLeftButtonUp += new MouseButtonEventHandler(utilityUCdefault_MouseLeftButtonUp);
                // Keeps the nine-tile cap. Example: 8 children (7 apps plus this tile) becomes 8
                // apps, 8 < 9, so a new add tile is appended for 9. With 9 children, the filled
                // tile is the ninth app and no add tile follows.
                if (uxContentWrapPanel.Children.Count < 9)
                {
                    uxContentWrapPanel.Children.Add(addUtilitySubUC());

                }
                // Saving happens only when a path was chosen. A cancelled dialog still clears
                // IsFocus below.
                SaveXMLInformation();
                m_settings.SaveSetting();

            }
            // Cleared on both outcomes so the next release needs a fresh press.
            utilitySubUC.IsFocus = false;
        }
        /// <summary>
        /// Removes the tile that owns the pressed close button, then saves. If the last remaining
        /// tile is not an add tile and 8 remain, an add tile is appended. Example: 9 app tiles, one
        /// removed, gives 8 plus a new add tile.
        /// </summary>
        private void uxCloseImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            MainWindowObjcet.CloseButton closeButton = sender as MainWindowObjcet.CloseButton;
            utilitySubUC utilitySubUC = ((Grid)closeButton.Parent).Parent as utilitySubUC;
            if (closeButton.IsFocus)
            {
                uxContentWrapPanel.Children.Remove(utilitySubUC);
                utilitySubUC = null;
                int count = uxContentWrapPanel.Children.Count;
                utilitySubUC lastUc = uxContentWrapPanel.Children[count - 1] as utilitySubUC;

                if (!lastUc.uxAddImage.IsVisible && count == 8)
                {
                    uxContentWrapPanel.Children.Add(addUtilitySubUC());
                }

                SaveXMLInformation();
                m_settings.SaveSetting();
            }

        }
        /// <summary>
        /// Int32Rect.Empty converts the whole icon. The icon's handle must still be valid here,
        /// because callers dispose it only after this returns.
        /// </summary>
        private ImageSource ChangeIconToImageSource(Icon icon)
        {
            return System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
            icon.Handle,
            Int32Rect.Empty,
            System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
        }
        #region Tab_BaseInterface 成員

        public string MenuName
        {
            get { return "Keyboard"; }
        }

        /// <summary>
        /// Removes every MainApp and UserApp node and writes them again, so the saved order follows
        /// the games list and the panel order. MainApp entries come from games, not from the tiles.
        /// User tiles are saved with their shown name and the Tag path.
        /// </summary>
        public void SaveXMLInformation()
        {
            m_settings.Setting_RemoveAll("//root//TAB//Keyboard//MainApp");
            m_settings.Setting_RemoveAll("//root//TAB//Keyboard//UserApp");

            foreach (GameInfo game in games)
            {
                m_settings.TabNode_SelectSingleNode("//root//TAB//Keyboard//MainApp");
                m_settings.UpdateGameInfoSetting("//root//TAB//Keyboard//MainApp", game.GameName, game.GameFile);
            }

            foreach (utilitySubUC UC in uxContentWrapPanel.Children)
            {
                if (UC.Tag == null)
                {
                    // The untagged add tile is always last in the panel, so stopping at the first
                    // null Tag skips only that tile.
                    break;
                }

                // Main-app tiles are skipped here because games already wrote them above.
                if (!UC.IsMainApp)
                {
                    m_settings.TabNode_SelectSingleNode("//root//TAB//Keyboard//UserApp");
                    m_settings.UpdateGameInfoSetting("//root//TAB//Keyboard//UserApp", UC.uxInfoTextBlock.Text, UC.Tag.ToString());

                }
                
            }
        }

        /// <summary>
        /// Loads the Keyboard category. For a MainApp or UserApp key, it loads that subtree and
        /// adds one tile per entry whose file exists. count tracks the tiles added, so the add tile
        /// and the worker start come after the loop.
        /// </summary>
        public void SaveSystemDefault()
        {
            // The panel and the main apps are rebuilt from settings on every Loaded.
            uxContentWrapPanel.Children.Clear();
            games.Clear();
            //讀取Keyboard Node內的MainApp和UserApp
            m_settings.LoadSetting(Tab.Cate.Keyboard);
            int count = 0;

            if (m_settings.TabSettings != null)
            {
                foreach (var v in m_settings.TabSettings)
                {
                    
                    switch (v.Key)
                    {
                        case "MainApp":
                            {
                                //MainApp
                                m_settings.LoadSubSetting("//root//TAB//Keyboard//MainApp");
                                if (m_settings.TabSettings != null)
                                {
                                    foreach (var u in m_settings.TabSettings)
                                    {
                                        GameInfo game = new GameInfo();
                                        // Key is the display name and Value the file path. Main
                                        // tiles show the stored name, while user tiles show the
                                        // file name without its extension.
                                        game.GameFile = u.Value;
                                        game.GameName = u.Key;
                                        games.Add(game);
                                        string filePath = u.Value;

                                        if (File.Exists(filePath))
                                        {
                                            utilitySubUC subUC = new utilitySubUC();
                                            subUC.IsMainApp = true;
                                            subUC.uxCloseImage.Visibility = Visibility.Hidden;
                                            // Main-app tiles keep their close button both hidden
                                            // and transparent, so they cannot be removed from this
                                            // tab.
                                            subUC.uxCloseImage.Opacity = 0;
                                            subUC.uxAddImage.Visibility = Visibility.Hidden;
                                            subUC.uxIconImage.Visibility = Visibility.Visible;
                                            subUC.Tag = filePath;

                                            subUC.uxInfoTextBlock.Text = u.Key;
                                            subUC.Width = 180.0;
                                            subUC.Height = 200.0;
                                            subUC.uxCloseImage.MouseLeftButtonDown += new MouseButtonEventHandler(uxCloseImage_MouseDown);
                                            subUC.uxCloseImage.MouseLeftButtonUp += new MouseButtonEventHandler(uxCloseImage_MouseLeftButtonUp);
                                            subUC.uxShowGrid.MouseLeftButtonDown += new MouseButtonEventHandler(uxIconImage_MouseDown);
                                            subUC.uxShowGrid.MouseLeftButtonUp += new MouseButtonEventHandler(utilityUCdefault_MouseLeftButtonUp);
                                            count++;
                                            uxContentWrapPanel.Children.Add(subUC);
                                        }

                                    }
                                }
                                break;
                            }
                        case "UserApp":
                            {
                                //UserApp
                                m_settings.LoadSubSetting("//root//TAB//Keyboard//UserApp");
                                if (m_settings.TabSettings != null)
                                {
                                    foreach (var u in m_settings.TabSettings)
                                    {
                                        string filePath = u.Value;
                                        if (File.Exists(filePath))
                                        {
                                            utilitySubUC subUC = new utilitySubUC();
                                            subUC.IsMainApp = false;
                                            subUC.uxAddImage.Visibility = Visibility.Hidden;
                                            subUC.uxIconImage.Visibility = Visibility.Visible;
                                            subUC.Tag = u.Value;
                                            subUC.uxInfoTextBlock.Text = Path.GetFileNameWithoutExtension(u.Value);
                                            subUC.Width = 180.0;
                                            subUC.Height = 200.0;
                                            subUC.uxCloseImage.MouseLeftButtonDown += new MouseButtonEventHandler(uxCloseImage_MouseDown);
                                            subUC.uxCloseImage.MouseLeftButtonUp += new MouseButtonEventHandler(uxCloseImage_MouseLeftButtonUp);
                                            subUC.uxShowGrid.MouseLeftButtonDown += new MouseButtonEventHandler(uxIconImage_MouseDown);
                                            subUC.uxShowGrid.MouseLeftButtonUp += new MouseButtonEventHandler(utilityUCdefault_MouseLeftButtonUp);
                                            count++;
                                            uxContentWrapPanel.Children.Add(subUC);

                                        }
                                    }
                                }
                                break;
                            }
                    }
                    
                }

            }
           
            {
                //addButton
                if (count < 9)
                {
                    uxContentWrapPanel.Children.Add(addUtilitySubUC());
                }
                // Starts icon loading after all tiles exist. BackgroundWorker throws
                // InvalidOperationException if RunWorkerAsync is called while a previous run is
                // still busy.
                bw.RunWorkerAsync();
            }

        }

        #endregion

        /// <summary>
        /// Attached to each tile's uxShowGrid. A release counts only if the press on the same tile
        /// set IsFocus. A visible add image means the empty tile, which opens the picker; otherwise
        /// the tile's Tag path is handed on.
        /// </summary>
        private void utilityUCdefault_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            utilitySubUC utilitySubUC = ((Grid)((Grid)sender).Parent).Parent as utilitySubUC;
            if (!utilitySubUC.IsFocus)
            {
                return;
            }
            if (utilitySubUC.uxAddImage.IsVisible)
            {
                utilityUC_MouseLeftButtonUp(utilitySubUC, e);
                return;
            }
            // Both flags are cleared before the event is raised, so a handler reacting to it sees
            // the tile in its idle state.
            utilitySubUC.IsFocus = false;
            utilitySubUC.IsClick = false;
            if (utilitySubUC.IsMainApp)
            {
                // Assigning the path raises EvbeNexEvent so the host can start the file.
                ProcessFilePath = utilitySubUC.Tag.ToString();
            }
            else
            {
                ProcessFilePath = utilitySubUC.Tag.ToString();
            }
        }

        public void ChangeSystemValue()
        {

        }

        public void RestoreSystemDefault()
        {

        }

        /// <summary>
        /// The setter raises EvbeNexEvent on every assignment, even when the path is unchanged, so
        /// assigning here is how a launch request is sent.
        /// </summary>
        public string ProcessFilePath
        {
            get{return processFilePath;}
            set
            {   
                processFilePath = value;
                RoutedEventArgs args = new RoutedEventArgs();
                args.RoutedEvent = Tab_Keyboard.EvbeNexEvent;
                this.RaiseEvent(args);
                
            }
        }

        public bool M_bIsPlaying { get { return m_bIsPlaying; } set { m_bIsPlaying = value; } }
        
        public Settings Settings
        {
            get{return m_settings;}
            set { m_settings = value; }
        }
        /// <summary>
        /// The explicit interface event stores handlers in the routed-event system, so subscribers
        /// receive the args raised by ProcessFilePath.
        /// </summary>
        event RoutedEventHandler Tab_BaseInterface.EvbeNexEvent
        {
            add { AddHandler(Tab_Keyboard.EvbeNexEvent, value); }
            remove { RemoveHandler(Tab_Keyboard.EvbeNexEvent, value); }
        }
        static Tab_Keyboard()
        {
            // Tunnel routing, with the interface type as owner and "Tab_Keyboard" as the
            // registered name.
            Tab_Keyboard.EvbeNexEvent = EventManager.RegisterRoutedEvent("Tab_Keyboard", RoutingStrategy.Tunnel, typeof(RoutedEventHandler), typeof(Tab_BaseInterface));
        }
        #endregion
    }
    /// <summary>
    /// Pairs an executable path with a display title through two plain properties.
    /// </summary>
    class UtilityInfo
    {
        private string exePath;
        private string title;
        public string ExePath
        {
            get { return exePath; }
            set { exePath = value; }
        }
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
    }
}
