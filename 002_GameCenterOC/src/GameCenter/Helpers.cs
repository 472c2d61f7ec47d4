/*
 * Appends log lines to a file in the shared settings folder, trims that log to its newest lines,
 * checks for a single instance through a machine-wide named mutex, and recovers from a corrupt
 * user configuration file by deleting it and reloading the settings. Log relies on FileProcess to
 * create the folder and the file first. Log and CleanLog pass failures to ShowDebug rather than
 * throwing.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using GameCenter_OC.Properties;

namespace GameCenter {
    internal class Helpers {
        private static Mutex mutex;

        internal static void ShowDebug( string debugMsg, bool IsDebugging = false ) {
        }

        /// <summary>
        /// Each call reopens the file in append mode and writes one line: the date and time, the
        /// program name in brackets, then the text. The program name is the app domain name without
        /// its extension, with a fixed prefix removed.
        /// </summary>
        internal static void Log( string logContent ) {
            try {
                FileProcess.FileExistence( FileProcess.CombinePath( Constants.__FOLDER_PATH_TO_APPLICATION_SETTINGS__,
                    Constants.__FN_LOG__ ) );
                using (
                    var streamWriter = new StreamWriter(
                        FileProcess.CombinePath( Constants.__FOLDER_PATH_TO_APPLICATION_SETTINGS__,
                            Constants.__FN_LOG__ ), true ) ) {
                    string programName =
                        Path.GetFileNameWithoutExtension( AppDomain.CurrentDomain.FriendlyName ).Replace( "PELRAVEL ", "" );
                    streamWriter.WriteLine( DateTime.Now.ToString( "yyyy-MM-dd HH:mm:ss" ) + " [" + programName + "] " + logContent );
                    streamWriter.Flush();
                    streamWriter.Close();
                }
            }
            catch ( Exception ex ) {
                ShowDebug( ex.Message );
            }
        }

        /// <summary>
        /// Counts the lines lazily first, so a log that is already short is not rewritten.
        /// Otherwise it drops lines from the front until maxLineNum remain; for example, 130 lines
        /// with maxLineNum 100 leave the newest 100.
        /// </summary>
        internal static void CleanLog( int maxLineNum ) {
            try {
                if ( File.ReadLines(
                    FileProcess.CombinePath( Constants.__FOLDER_PATH_TO_APPLICATION_SETTINGS__, Constants.__FN_LOG__ ) )
                    .Count() <= maxLineNum )
                    return;
                var list =
                    File.ReadAllLines( FileProcess.CombinePath( Constants.__FOLDER_PATH_TO_APPLICATION_SETTINGS__,
                        Constants.__FN_LOG__ ) ).ToList();
                while ( list.Count() > maxLineNum )
                    list.RemoveAt( 0 );
                File.WriteAllLines(
                    FileProcess.CombinePath( Constants.__FOLDER_PATH_TO_APPLICATION_SETTINGS__, Constants.__FN_LOG__ ),
                    list.ToArray() );
            }
            catch ( Exception ex ) {
                ShowDebug( ex.Message );
            }
        }

        /// <summary>
        /// Tries to create the global mutex named after the entry assembly's file name. If this
        /// call created it, ownership is released at once, but the object stays referenced in the
        /// static field. Returns true when another process already held the name.
        /// </summary>
        internal static bool IsAlreadyRunning {
            get {
                string name = new FileInfo( Assembly.GetEntryAssembly().Location ).Name;
                bool createdNew;
                mutex = new Mutex( true, @"Global\" + name, out createdNew );
                if ( createdNew )
                    mutex.ReleaseMutex();
                return !createdNew;
            }
        }

        /// <summary>
        /// Retries the save once after deleting the broken file; a second failure is not caught
        /// here.
        /// </summary>
        internal static void SaveConfig() {
            try {
                Settings.Default.Save();
            }
            catch ( ConfigurationErrorsException ex ) {
                ShowDebug( ex.Message );
                RebuildConfig( ex );
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Prefers the file name from a nested configuration error and falls back to the outer
        /// exception.
        /// </summary>
        internal static void RebuildConfig( ConfigurationErrorsException ex ) {
            string filename =
                ( ex.InnerException as ConfigurationErrorsException ?? ex ).Filename;
            if ( !string.IsNullOrEmpty( filename ) )
                File.Delete( filename );
            Settings.Default.Reload();
        }

        /// <summary>
        /// Opening the per-user configuration only probes for a corrupt file. The watcher is
        /// created before the delete, so a deletion that completes late is still seen, with a wait
        /// of at most 5000 ms. Returns true only when a file was deleted.
        /// </summary>
        internal bool CheckConfigSettings() {
            bool deleted = false;
            try {
                ConfigurationManager.OpenExeConfiguration( ConfigurationUserLevel.PerUserRoamingAndLocal );
            }
            catch ( ConfigurationErrorsException ex ) {
                string filename = string.Empty;
                if ( !string.IsNullOrEmpty( ex.Filename ) )
                    filename = ex.Filename;
                else if ( ex.InnerException is ConfigurationErrorsException &&
                          !string.IsNullOrEmpty( ( (ConfigurationErrorsException) ex.InnerException ).Filename ) )
                    filename = ( (ConfigurationErrorsException) ex.InnerException ).Filename;
                if ( !string.IsNullOrEmpty( filename ) && File.Exists( filename ) ) {
                    var fileInfo = new FileInfo( filename );
                    var fileSystemWatcher = new FileSystemWatcher( fileInfo.Directory.FullName, fileInfo.Name );
                    File.Delete( filename );
                    deleted = true;
                    if ( File.Exists( filename ) )
                        fileSystemWatcher.WaitForChanged( WatcherChangeTypes.Deleted, 5000 );
                    fileSystemWatcher.Dispose();
                }
            }
            return deleted;
        }
    }
}
