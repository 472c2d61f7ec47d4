using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace GameCenter
{
    /// <summary>
    /// Reads the icons stored in an executable or library, with every image each one holds.
    /// </summary>
    class IconExtractor : IDisposable
    {
        private delegate bool EnumResNameProc(IntPtr hModule, IntPtr lpszType, IntPtr lpszName, IntPtr lParam);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, uint dwFlags);

        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern bool EnumResourceNames(IntPtr hModule, IntPtr lpszType, EnumResNameProc lpEnumFunc, IntPtr lParam);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindResource(IntPtr hModule, IntPtr lpName, IntPtr lpType);

        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadResource(IntPtr hModule, IntPtr hResInfo);

        [DllImport("kernel32.dll")]
        private static extern IntPtr LockResource(IntPtr hResData);

        [DllImport("kernel32.dll")]
        private static extern uint SizeofResource(IntPtr hModule, IntPtr hResInfo);

        private const uint LOAD_LIBRARY_AS_DATAFILE = 0x00000002;
        private static readonly IntPtr RT_ICON = (IntPtr)3;
        private static readonly IntPtr RT_GROUP_ICON = (IntPtr)14;

        private IntPtr hModule;

        public IconExtractor(string filePath)
        {
            hModule = LoadLibraryEx(filePath, IntPtr.Zero, LOAD_LIBRARY_AS_DATAFILE);
            if (hModule == IntPtr.Zero)
            {
                throw new Win32Exception();
            }
        }

        /// <summary>
        /// The index-th icon of the file, as an .ico with all its images; throws where the file has
        /// no such icon.
        /// </summary>
        public Icon GetIcon(int index)
        {
            byte[] iconFile = null;
            int count = 0;
            EnumResourceNames(hModule, RT_GROUP_ICON, (module, type, name, param) =>
            {
                if (count++ < index)
                {
                    return true;
                }
                iconFile = ReadIconFile(name);
                return false;
            }, IntPtr.Zero);
            if (iconFile == null)
            {
                throw new ArgumentOutOfRangeException("index", "The file has no icon " + index + ".");
            }
            return new Icon(new MemoryStream(iconFile));
        }

        /// <summary>
        /// The largest image of the icon, the deepest in colour among those of that size, as an
        /// icon of its own.
        /// </summary>
        public static Icon SplitIcon(Icon icon)
        {
            MemoryStream source = new MemoryStream();
            icon.Save(source);
            byte[] data = source.ToArray();
            int best = 0;
            for (int i = 1; i < BitConverter.ToUInt16(data, 4); i++)
            {
                if (ImageRank(data, i) > ImageRank(data, best))
                {
                    best = i;
                }
            }
            int entry = 6 + 16 * best;
            MemoryStream single = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(single);
            writer.Write(data, 0, 4);
            writer.Write((ushort)1);
            writer.Write(data, entry, 12);
            writer.Write(6 + 16);
            writer.Write(data, BitConverter.ToInt32(data, entry + 12), BitConverter.ToInt32(data, entry + 8));
            writer.Flush();
            single.Position = 0;
            return new Icon(single);
        }

        /// <summary>
        /// Orders an .ico's images by width (0 stands for 256), then by bits per pixel.
        /// </summary>
        private static int ImageRank(byte[] data, int image)
        {
            int width = data[6 + 16 * image];
            return ((width == 0 ? 256 : width) << 16) + BitConverter.ToUInt16(data, 6 + 16 * image + 6);
        }

        /// <summary>
        /// Builds an .ico from an icon group resource: its header, then an entry for each image
        /// with the image's offset in place of its id, then the images.
        /// </summary>
        private byte[] ReadIconFile(IntPtr groupName)
        {
            byte[] group = ReadResource(groupName, RT_GROUP_ICON);
            int count = BitConverter.ToUInt16(group, 4);
            byte[][] images = new byte[count][];
            MemoryStream iconFile = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(iconFile);
            writer.Write(group, 0, 6);
            int offset = 6 + 16 * count;
            for (int i = 0; i < count; i++)
            {
                images[i] = ReadResource((IntPtr)BitConverter.ToUInt16(group, 6 + 14 * i + 12), RT_ICON);
                writer.Write(group, 6 + 14 * i, 8);
                writer.Write(images[i].Length);
                writer.Write(offset);
                offset += images[i].Length;
            }
            foreach (byte[] image in images)
            {
                writer.Write(image);
            }
            writer.Flush();
            return iconFile.ToArray();
        }

        private byte[] ReadResource(IntPtr name, IntPtr type)
        {
            IntPtr hResInfo = FindResource(hModule, name, type);
            byte[] data = new byte[SizeofResource(hModule, hResInfo)];
            Marshal.Copy(LockResource(LoadResource(hModule, hResInfo)), data, 0, data.Length);
            return data;
        }

        public void Dispose()
        {
            if (hModule != IntPtr.Zero)
            {
                FreeLibrary(hModule);
                hModule = IntPtr.Zero;
            }
        }
    }
}
