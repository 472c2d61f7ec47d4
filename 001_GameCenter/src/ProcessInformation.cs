/*
 * Lists the local machine's processes that have a main window, and for each one records its
 * executable path, name, private memory in whole megabytes and the executable's icon as a WPF
 * image. SetInformation clears and refills one shared list, which GetProcessInfo returns, so
 * callers must run it before reading the list. KillProcess separately ends every process whose
 * name matches the given name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Media;
using System.Windows.Interop;
using System.Drawing;
using System.Windows;

namespace GameCenter
{
    class ProcessInformation
    {
        private System.Diagnostics.Process[] currentProcesses;
        /// <summary>
        /// The same list instance is cleared and refilled by each SetInformation call, so a
        /// reference taken earlier changes with it.
        /// </summary>
        private List<ProcessInfo> getProcessInfo = new List<ProcessInfo>();

        internal List<ProcessInfo> GetProcessInfo
        {
            get { return getProcessInfo; }
        }

        public ProcessInformation()
        {


        }
        public void SetInformation()
        {
            string myMachine = System.Environment.MachineName;
            currentProcesses = System.Diagnostics.Process.GetProcesses(myMachine);
            getProcessInfo.Clear();

            foreach (System.Diagnostics.Process p in currentProcesses)
            {
                // Only processes with a main window are kept, which leaves out background and
                // service processes.
                if (p.MainWindowHandle != IntPtr.Zero)
                {
                    // If reading the module path, memory or icon throws, that process is left out
                    // of the list and the loop goes on.
                    try
                    {
                        string exePath = p.MainModule.FileName;
                        string processName = p.ProcessName;
                        // Integer division truncates: 5,767,168 bytes gives 5,767,168 / 1024 /
                        // 1024 = 5, so the result is "5", and anything under 1 MB gives "0".
                        string memory = (p.PrivateMemorySize64 / 1024 / 1024).ToString();
                        System.Drawing.Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(exePath);
                        System.Windows.Media.ImageSource imageSource = ChangeIconToImageSource(icon);
                        // The image is built from the icon's handle before the icon is disposed.
                        icon.Dispose();

                        ProcessInfo pi = new ProcessInfo();

                        pi.ExePath = exePath;
                        pi.ProcessName = processName;
                        pi.Memory = memory;
                        pi.ImageSource = imageSource;

                        getProcessInfo.Add(pi);
                    }
                    catch { }
                    
                }
                // Every Process object is disposed, whether or not it was added to the list.
                p.Dispose();
            }
        }
        public void KillProcess(string processName)
        {
            string myMachine = System.Environment.MachineName;
            System.Diagnostics.Process[] myProcesses = System.Diagnostics.Process.GetProcesses(myMachine);

            foreach (Process p in myProcesses)
            {
                // The comparison is exact and case-sensitive, and it is made against the name
                // without the ".exe" extension.
                if (p.ProcessName == processName)
                {
                    // A process that has already exited or can't be opened is skipped, so the
                    // remaining matches are still ended.
                    try
                    {
                        p.Kill();
                    }
                    catch { }
                }
                p.Dispose();
            }
        }
        public System.Windows.Media.ImageSource ChangeIconToImageSource(System.Drawing.Icon icon)
        {
            // Int32Rect.Empty converts the whole icon, and FromEmptyOptions keeps its native size.
            return System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(icon.Handle, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
        }
    }
    class ProcessInfo
    {
        private string exePath;
        private string processName;
        private string memory;
        private System.Windows.Media.ImageSource imageSource;
        public string ExePath
        {
            get { return exePath; }
            set { exePath = value; }
        }
        public string ProcessName
        {
            get { return processName; }
            set { processName = value; }
        }
        public string Memory
        {
            get { return memory; }
            set { memory = value; }
        }
        public System.Windows.Media.ImageSource ImageSource
        {
            get { return imageSource; }
            set { imageSource = value; }
        }
    }
}
