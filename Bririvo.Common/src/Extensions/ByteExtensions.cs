/*
 * Copies a whole stream, from its beginning, into a new byte array by reading 16 KB chunks into a
 * memory buffer until Read returns 0.
 */
using System.IO;

namespace Bririvo.Common.Extensions
{
    public static class ByteExtensions
    {
        public static byte[] ToBytes(this Stream input)
        {
            byte[] buffer = new byte[16384];
            // Rewinds first so earlier reads don't shorten the result; setting Position throws
            // NotSupportedException on streams that cannot seek.
            input.Position = 0;
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }
    }
}
