/*
 * Gathers shortcut files from the all-users Start Menu Programs folder. Each direct subfolder
 * becomes one group named after that folder, holding every .lnk file found anywhere beneath it,
 * and a folder with no shortcut produces no group. The overloads run the same grouping over
 * directories the caller supplies. GetGameCompany reads a semicolon-separated text file beside the
 * executable and returns the text before "=" in each entry. CompanyLnkInfo and LnkInformation hold
 * the collected results.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Drawing;
using System.Windows.Media;

namespace GameCenter
{
    class SearchForCompanylnk
    {
        //获取"开始菜单"文件夹中所有快捷方式
        static string startMenuFolder = Environment.GetEnvironmentVariable("ProgramData") + "\\Microsoft\\Windows\\Start Menu\\Programs";
        //找到所有快捷方式
        static string searchPatternLnk = "*.lnk";
        public static List<CompanyLnkInfo> searchForCompanylnk()
        {
            List<CompanyLnkInfo> companyLnkInfos = new List<CompanyLnkInfo>();
            string searchPatternFolder = "*";

            DirectoryInfo directoryInfo = new DirectoryInfo(startMenuFolder);
            // Only direct subfolders are taken, so shortcuts that sit straight in the Programs
            // folder are not collected.
            DirectoryInfo[] searchCompanylnk = directoryInfo.GetDirectories(searchPatternFolder, SearchOption.TopDirectoryOnly);
            foreach (DirectoryInfo d in searchCompanylnk)
            {
                CompanyLnkInfo companyLnk = new CompanyLnkInfo();
                companyLnk.CompanyName = d.Name;
                bool hasAnyLnk = SearchFolderCompanylnk(ref companyLnk, d.FullName);
                if (hasAnyLnk)
                {
                    companyLnkInfos.Add(companyLnk);
                }

            }
            return companyLnkInfos;
        }

        /// <summary>
        /// Groups the directories the caller supplies the same way as the parameterless overload
        /// groups the Start Menu subfolders.
        /// </summary>
        public static List<CompanyLnkInfo> searchForCompanylnk(List<DirectoryInfo> directories)
        {
            List<CompanyLnkInfo> companyLnkInfos = new List<CompanyLnkInfo>();

            foreach (DirectoryInfo d in directories)
            {
                CompanyLnkInfo companyLnk = new CompanyLnkInfo();
                companyLnk.CompanyName = d.Name;
                bool hasAnyLnk = SearchFolderCompanylnk(ref companyLnk, d.FullName);
                if (hasAnyLnk)
                {
                    companyLnkInfos.Add(companyLnk);
                }

            }
            return companyLnkInfos;
        }
        /// <summary>
        /// Builds one group for each directory in the array that contains at least one shortcut,
        /// named after that directory.
        /// </summary>
        public static List<CompanyLnkInfo> selectForCompany(ref DirectoryInfo[] directories, string gameName)
        {
            List<CompanyLnkInfo> companyLnkInfos = new List<CompanyLnkInfo>();

            foreach (DirectoryInfo d in directories)
            {
                CompanyLnkInfo companyLnk = new CompanyLnkInfo();
                companyLnk.CompanyName = d.Name;
                bool hasAnyLnk = SearchFolderCompanylnk(ref companyLnk, d.FullName);
                if (hasAnyLnk)
                {
                    companyLnkInfos.Add(companyLnk);
                }

            }
            return companyLnkInfos;
        }
        /// <summary>
        /// Appends the shortcuts it finds to companyLnk.LnkInfo and returns true only if there was
        /// at least one. Calling it twice on the same object adds the entries twice.
        /// </summary>
        public static bool SearchFolderCompanylnk(ref CompanyLnkInfo companyLnk, string folderPath)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(folderPath);
            // AllDirectories searches every nested subfolder. A subfolder that cannot be read
            // makes GetFiles throw, and that exception reaches the caller.
            FileInfo[] searchCompanylnk = directoryInfo.GetFiles(searchPatternLnk, SearchOption.AllDirectories);

            if (searchCompanylnk.Count() > 0)
            {
                foreach (FileInfo f in searchCompanylnk)
                {
                    LnkInformation lnkinfo = new LnkInformation();
                    // FileName keeps the ".lnk" extension, and Lnk holds the full path.
                    lnkinfo.FileName = f.Name;
                    lnkinfo.Lnk = f.FullName;
                    companyLnk.LnkInfo.Add(lnkinfo);
                }
                return true;
            }
            else return false;
        }
        public static System.Windows.Media.ImageSource ChangeIconToImageSource(System.Drawing.Icon icon)
        {
            return System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(icon.Handle, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

        }
        public static List<string> GetGameCompany()
        {
            List<string> Gamecompany = new List<string>();

            string fileString = string.Empty;
            // StartupPath is the executable's folder. If the file is missing, an empty list is
            // returned.
            string filePath = System.Windows.Forms.Application.StartupPath + "\\GameCompany.txt";
            if (File.Exists(filePath))
            {
                // Passing true lets a byte order mark in the file override the system default
                // encoding.
                using (StreamReader reader = new StreamReader(filePath, Encoding.Default, true))
                {
                    while (reader.Peek() >= 0)
                    {
                        // Lines are joined without a separator, so only ";" divides the entries.
                        // "A=1;" then "B=2;" becomes "A=1;B=2;", which splits into "A=1", "B=2"
                        // and "".
                        fileString += reader.ReadLine();
                    }
                }
                string[] filesplit = fileString.Split(new string[] { ";"}, StringSplitOptions.None);
                for (int i = 0; i < filesplit.Count(); i++)
                {
                    // Only the text before the first "=" is used. An entry without "=" is kept
                    // whole.
                    string[] filesplitdot = filesplit[i].Split(new string[] { "=" }, StringSplitOptions.None);
                    // Empty or blank pieces, such as the one after a trailing ";", are skipped.
                    if (!string.IsNullOrWhiteSpace(filesplitdot[0]))
                    {
                        Gamecompany.Add(filesplitdot[0]);
                    }

                }
            }
            return Gamecompany;
        }
    }
    class CompanyLnkInfo
    {
        private string companyName;
        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value; }
        }

        /// <summary>
        /// The list is created with the object, so it is never null and starts empty.
        /// </summary>
        public List<LnkInformation> LnkInfo = new List<LnkInformation>();
    }
    class LnkInformation
    {
        private string lnk;
        private string fileName;
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        public string Lnk
        {
            get { return lnk; }
            set { lnk = value; }
        }
    }
}
