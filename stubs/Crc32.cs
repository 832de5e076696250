// Stand-in for the maker's No1Lib.Utils.Crc32, which is not in the sources: the CRC-32 of the
// text's UTF-8 bytes, from the System.IO.Hashing package.
using System.Text;

namespace No1Lib.Utils
{
    public static class Crc32
    {
        public static uint Computer(string text)
        {
            return System.IO.Hashing.Crc32.HashToUInt32(Encoding.UTF8.GetBytes(text));
        }
    }
}
