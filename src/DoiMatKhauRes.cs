// Placeholder for the maker's native component, which is not in the sources: blank bytes, so
// Replacer.Init refuses it by its checksum.
namespace WebProcessor
{
    internal class DoiMatKhauRes
    {
        internal static byte[] data = new byte[0];
    }
}
