/*
 * Computes a CRC-32 checksum with a 256-entry lookup table that is built once, on first use of the
 * class, and shared by all calls.
 */
namespace Solnetro
{
    /// <summary>
    /// Standard CRC-32 (polynomial 0xEDB88320, initial and final value 0xFFFFFFFF).
    /// </summary>
    public static class CRC
    {
        private static readonly uint[] _table = CreateTable();

        public static int Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
                crc = _table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            // Complementing gives the final XOR, so an empty array returns 0.
            return unchecked((int)~crc);
        }

        private static uint[] CreateTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }
    }
}
