/*
 * Holds the shared, mutable static settings for the program: data file names, the window title
 * that doubles as the settings folder name, the settings folder path built from them, and the
 * integer codes used for window messages. FileProcess and Helpers read the folder path and file
 * names to find the log and data files.
 */
using System;

namespace GameCenter {
    public class Constants {
        public Constants() {
        }

        public static int __MAX_APP_TAGS_COUNT__ = 5;
        public static string __COMPANY_NAME__ = "PELRAVEL";
        public static string[] __MANUFACTURER_LIST__ = new string[] {"SyvaNo International", "PELRAVEL", "SYVANO"};
        public static string __WINDOW_TITLE_OF_MAIN_WINDOW__ = "PELRAVEL Dragon Gaming Center";
        public static string __FN_SETTINGS_APPMGR__ = "AppMgr.dat";
        public static string __FN_SETTINGS_PERFMON__ = "PerfMon.dat";
        public static string __FN_SETTINGS_TUNEMGR__ = "TuneMgr.dat";
        public static string __FN_SETTINGS_MOBICNTR__ = "MobiCntr.dat";
        public static string __FN_SETTINGS_UPGRRECOV__ = "UpgrRecov.dat";
        public static string __FN_LOG__ = "MSICC.log";
        public static string __FN_APPS__ = "Apps.json";
        public static string __FN_TAGS__ = "Tags.json";
        public static string __FN_LEDS__ = "Leds.json";
        public static string __FN_TUNE__ = "Tune.json";
        /// <summary>
        /// Resolved once when the type is initialized, from the machine-wide application data
        /// folder, so every user of the program shares the same root.
        /// </summary>
        public static string __FOLDER_PATH_CommonApplicationData__ = Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData );
        public static string __FOLDER_NAME_COMPANY__ = __COMPANY_NAME__;
        public static string __FOLDER_NAME_APPLICATION__ = __WINDOW_TITLE_OF_MAIN_WINDOW__;

        /// <summary>
        /// Static initializers run top to bottom, so this must stay below the three fields it
        /// combines; placed above them it would see them still null.
        /// </summary>
        public static string __FOLDER_PATH_TO_APPLICATION_SETTINGS__ =
            FileProcess.CombinePath( __FOLDER_PATH_CommonApplicationData__, __FOLDER_NAME_COMPANY__,
                __FOLDER_NAME_APPLICATION__ );

        public static string __FILE_PATH_APP_SETTINGS__ = __FOLDER_PATH_TO_APPLICATION_SETTINGS__ + @"\" + "Settings.config";
        public static string __FOLDER_TEMP_UPDATER__ = "old";

        /// <summary>
        /// Message codes are 1 and then multiples of 256, from 256 up to 1792.
        /// </summary>
        public static int __WM_MSICC_ACK__ = 1;
        public static int __WM_MSICC_NEWUPDATE__ = 256;
        public static int __WM_MSICC_REQUEST_TO_SHUTDOWN__ = 512;
        public static int __WM_MSICC_BUSY__ = 768;
        public static int __WM_MSICC_OPEN_TO_SETTINGS_TAB__ = 1024;
        public static int __WM_MSICC_MAXIMIZE_MAINWINDOW__ = 1280;
        public static int __WM_MSICC_MAXIMIZE_MAINWINDOW_AND_OPEN_TO_SETTINGS_TAB__ = 1536;
        public static int __WM_MSICC_MAXIMIZE_MAINWINDOW_AND_NEWUPDATE__ = 1792;
    }
}
