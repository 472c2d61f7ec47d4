using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GameCenter
{
    /// <summary>
    /// The shell's icon of a file type at a given size, from the system image lists.
    /// </summary>
    class FileToIconConverter
    {
        /// <summary>
        /// The system image lists, by their SHIL numbers.
        /// </summary>
        public enum IconSize
        {
            large = 0, small = 1, extraLarge = 2, jumbo = 4
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("shell32.dll", EntryPoint = "#727")]
        private static extern int SHGetImageList(int iImageList, ref Guid riid, out IntPtr ppv);

        [DllImport("comctl32.dll")]
        private static extern IntPtr ImageList_GetIcon(IntPtr himl, int i, uint flags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        private const uint SHGFI_SYSICONINDEX = 0x4000;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;
        private const uint ILD_TRANSPARENT = 0x1;
        private static Guid IID_IImageList = new Guid("46EB5926-582E-4017-9FDF-E8998DAA0950");

        /// <summary>
        /// A smaller icon is drawn into the top-left corner of a jumbo image, this size at most.
        /// </summary>
        private const int SMALL_ICON_LIMIT = 48;

        private static Dictionary<string, BitmapSource> iconDic = new Dictionary<string, BitmapSource>();
        private bool issmallSize;

        /// <summary>
        /// Whether the last icon given holds only a small icon inside its image, which happens
        /// where the file type has no image of the size asked for.
        /// </summary>
        public bool IssmallSize
        {
            get { return issmallSize; }
        }

        /// <summary>
        /// The icon of the file's type at that size, read once a type and size and kept.
        /// </summary>
        public ImageSource addToDic(string file, IconSize size)
        {
            string key = Path.GetExtension(file).ToLower() + ":" + size;
            BitmapSource icon;
            if (!iconDic.TryGetValue(key, out icon))
            {
                icon = GetShellIcon(file, size);
                iconDic.Add(key, icon);
            }
            issmallSize = HasOnlySmallIcon(icon);
            return icon;
        }

        private static BitmapSource GetShellIcon(string file, IconSize size)
        {
            SHFILEINFO info = new SHFILEINFO();
            SHGetFileInfo(file, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), SHGFI_SYSICONINDEX | SHGFI_USEFILEATTRIBUTES);
            IntPtr imageList;
            Marshal.ThrowExceptionForHR(SHGetImageList((int)size, ref IID_IImageList, out imageList));
            IntPtr hIcon = ImageList_GetIcon(imageList, info.iIcon, ILD_TRANSPARENT);
            try
            {
                BitmapSource icon = Imaging.CreateBitmapSourceFromHIcon(hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                icon.Freeze();
                return icon;
            }
            finally
            {
                DestroyIcon(hIcon);
            }
        }

        private static bool HasOnlySmallIcon(BitmapSource icon)
        {
            FormatConvertedBitmap bgra = new FormatConvertedBitmap(icon, PixelFormats.Bgra32, null, 0);
            int width = bgra.PixelWidth;
            int[] pixels = new int[width * bgra.PixelHeight];
            bgra.CopyPixels(pixels, width * 4, 0);
            for (int i = 0; i < pixels.Length; i++)
            {
                bool isOutside = i % width >= SMALL_ICON_LIMIT || i / width >= SMALL_ICON_LIMIT;
                if (isOutside && (pixels[i] >> 24) != 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
