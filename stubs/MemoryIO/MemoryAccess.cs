// Stand-in for the driver access to the embedded controller's memory, a device that can't be had
// here. It holds the bytes in memory, all zero at start, shared by every MemoryAccess as the one
// controller is. A read or write of length bytes at an address is a string of hex digits with the
// byte at that address in the last two, the byte after it before them, and so on.
using System.Collections.Generic;
using System.Text;

namespace MemoryIO
{
    public class MemoryAccess
    {
        private static Dictionary<uint, byte> memory = new Dictionary<uint, byte>();

        public string Read(uint address, uint length)
        {
            StringBuilder hex = new StringBuilder();
            for (uint i = length; i > 0; i--)
            {
                byte value;
                memory.TryGetValue(address + i - 1, out value);
                hex.Append(value.ToString("X2"));
            }
            return hex.ToString();
        }

        public void Write(uint address, uint length, string hex)
        {
            for (uint i = 0; i < length; i++)
            {
                memory[address + length - 1 - i] = System.Convert.ToByte(hex.Substring((int)i * 2, 2), 16);
            }
        }
    }
}
