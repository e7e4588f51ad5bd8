/*
 * Provides one shared ISO-8859-1 encoding, which the display file uses for reading and writing.
 */
using System.Text;

namespace ZusiDisplay.Common
{
    public static class Misc
    {
        public static readonly Encoding ISO8859_1 = Encoding.GetEncoding("ISO-8859-1");
    }
}
