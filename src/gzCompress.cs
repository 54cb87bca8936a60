/*
 * Gzip-compresses a byte array in memory.
 */
using System.IO;
using System.IO.Compression;

namespace Utility
{
    public static class gzCompress
    {
        /// <summary>The gzip of the bytes.</summary>
        public static byte[] Compress(byte[] data)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    gzip.Write(data, 0, data.Length);
                }
                // ToArray is read only after the GZipStream is disposed, because disposing writes
                // the last compressed block and the gzip trailer; reading earlier would give a
                // truncated stream.
                return output.ToArray();
            }
        }
    }
}
