using System.IO;

namespace Solnetro
{
    public static class StreamExtensions
    {
        /// <summary>
        /// Bytes left between the position and the end of the stream.
        /// </summary>
        public static long Remain(this Stream stream) => stream.Length - stream.Position;

        public static void Rewind(this Stream stream) => stream.Position = 0;

        /// <summary>
        /// Empties the stream.
        /// </summary>
        public static void Reset(this MemoryStream stream)
        {
            stream.SetLength(0);
            stream.Position = 0;
        }
    }
}
