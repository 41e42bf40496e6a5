/*
 * Gzip-compresses strings to bytes and decompresses them back to text, using a named encoding that
 * defaults to UTF-8.
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace WELSAVIO.Base.Util
{
    public class Gzip
    {
        public static string Decompress(byte[] bytes, string encoding = "UTF-8")
        {
            using (var temp = new MemoryStream(bytes))
                using (var stream = new GZipStream(temp, CompressionMode.Decompress))
                    using (var reader = new StreamReader(stream, Encoding.GetEncoding(encoding)))
                    {
                        return reader.ReadToEnd();
                    }
        }

        public static byte[] Compress(string str, string encoding = "UTF-8")
        {
            // A null or empty encoding name falls back to UTF-8 here.
            byte[] buffer = string.IsNullOrEmpty(encoding) ? Encoding.UTF8.GetBytes(str) : Encoding.GetEncoding(encoding).GetBytes(str);
            using (var stream = new MemoryStream())
            {
                var gstream = new GZipStream(stream, CompressionLevel.Optimal);
                gstream.Write(buffer, 0, buffer.Length);
                // Closing the gzip stream before ToArray writes its final block and trailer;
                // MemoryStream.ToArray still works after the close.
                gstream.Close();
                return stream.ToArray();
            }
            
        }
    }
}
