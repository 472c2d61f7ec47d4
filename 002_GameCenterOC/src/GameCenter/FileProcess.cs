/*
 * Creates the machine-wide company and application data folders, grants the built-in Users group
 * modify rights on them, and makes sure single data files exist inside. It also cleans file names,
 * wraps Path.Combine, and starts an external program on a background thread. Folder setup reports
 * failures to Helpers.ShowDebug and program launch writes them to Helpers.Log, so neither of those
 * two methods throws to its caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace GameCenter {
    internal class FileProcess {
        internal static string CompanyFolderPath {
            get { return Path.Combine( Constants.__FOLDER_PATH_CommonApplicationData__, Constants.__FOLDER_NAME_COMPANY__ ); }
        }

        internal static string ApplicationFolderPath {
            get { return Path.Combine( CompanyFolderPath, Constants.__FOLDER_NAME_APPLICATION__ ); }
        }

        /// <summary>
        /// The company folder's rule has no inheritance flags, so it covers that folder only. When
        /// allUsers is true, the application folder gets an inherit-only rule that reaches files
        /// and subfolders created beneath it but not the folder itself. If the application folder
        /// already exists, nothing is changed even when its rules differ.
        /// </summary>
        internal static void CreateAppDataFolders( bool allUsers ) {
            try {
                var sid = new SecurityIdentifier( WellKnownSidType.BuiltinUsersSid, null );
                if ( !Directory.Exists( CompanyFolderPath ) ) {
                    var directoryInfo = Directory.CreateDirectory( CompanyFolderPath );
                    var accessControl = directoryInfo.GetAccessControl();
                    var accessRule = new FileSystemAccessRule( sid, FileSystemRights.Modify, AccessControlType.Allow );
                    bool modified;
                    accessControl.ModifyAccessRule( AccessControlModification.Add, accessRule, out modified );
                    directoryInfo.SetAccessControl( accessControl );
                }
                if ( Directory.Exists( ApplicationFolderPath ) )
                    return;
                var applicationDirectoryInfo = Directory.CreateDirectory( ApplicationFolderPath );
                if ( !allUsers )
                    return;
                var applicationAccessControl = applicationDirectoryInfo.GetAccessControl();
                var applicationAccessRule = new FileSystemAccessRule( sid, FileSystemRights.Modify,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly,
                    AccessControlType.Allow );
                bool applicationModified;
                applicationAccessControl.ModifyAccessRule( AccessControlModification.Add, applicationAccessRule, out applicationModified );
                applicationDirectoryInfo.SetAccessControl( applicationAccessControl );
            }
            catch ( Exception ex ) {
                Helpers.ShowDebug( ex.Message );
            }
        }

        /// <summary>
        /// Replaces each character the platform forbids in file names with an underscore; for
        /// example "a:b" becomes "a_b" on Windows. Path separators are replaced too, so the result
        /// is one name, not a path.
        /// </summary>
        internal static string ConvertToValidFilename( string filename ) {
            foreach ( char invalidFileNameChar in Path.GetInvalidFileNameChars() )
                filename = filename.Replace( invalidFileNameChar, '_' );
            return filename;
        }

        internal static string CombinePath( params string[] paths ) {
            return Path.Combine( paths );
        }

        internal static string CombinePath( string path1 ) {
            return Path.Combine( path1 );
        }

        internal static string CombinePath( string path1, string path2 ) {
            return Path.Combine( path1, path2 );
        }

        internal static string CombinePath( string path1, string path2, string path3 ) {
            return Path.Combine( path1, path2, path3 );
        }

        internal static string CombinePath( string path1, string path2, string path3, string path4 ) {
            return Path.Combine( path1, path2, path3, path4 );
        }

        /// <summary>
        /// The launch runs on a new thread so the caller returns at once. Setting the current
        /// directory changes it for the whole process, not only this thread, before the shell
        /// starts the file. Close then frees only the Process object and leaves the started program
        /// running.
        /// </summary>
        internal static void StartExecutionThread( string filepath ) {
            var threadStart = new ThreadStart( () => {
                try {
                    string directoryName = Path.GetDirectoryName( filepath );
                    Directory.SetCurrentDirectory( directoryName );
                    var process = new Process();
                    process.StartInfo.FileName = filepath;
                    process.StartInfo.UseShellExecute = true;
                    process.StartInfo.RedirectStandardOutput = false;
                    process.EnableRaisingEvents = true;
                    process.Start();
                    process.Close();
                }
                catch ( Exception ex ) {
                    Helpers.Log( ex.Message );
                }
            } );
            new Thread( threadStart ).Start();
        }

        /// <summary>
        /// Creates an empty file when it is missing, first building the settings folders for all
        /// users if that folder is absent. The stream from File.Create is closed at once so no
        /// handle stays open.
        /// </summary>
        internal static void FileExistence( string filename ) {
            if ( File.Exists( filename ) )
                return;
            if ( !Directory.Exists( Constants.__FOLDER_PATH_TO_APPLICATION_SETTINGS__ ) )
                CreateAppDataFolders( true );
            File.Create( filename ).Close();
        }

        internal static void AppDataFileExistence( string filename ) {
            if ( File.Exists( filename ) )
                return;
            if ( !Directory.Exists( Constants.__FOLDER_PATH_TO_APPLICATION_SETTINGS__ ) )
                CreateAppDataFolders( true );
            File.Create( filename ).Close();
        }
    }
}
