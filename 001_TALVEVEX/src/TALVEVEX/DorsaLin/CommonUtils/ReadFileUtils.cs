/*
 * Reads and writes whole text files, using UTF-8 when no encoding is passed.
 */
using System.IO;
using System.Text;

namespace TALVEVEX.DorsaLin.CommonUtils
{
    /// <summary>
    /// 文本文件读写
    /// </summary>
    public class ReadFileUtils
    {
        public static string ReadFileContent(string path, Encoding encoding = null)
        {
            return File.ReadAllText(path, encoding ?? Encoding.UTF8);
        }

        public static void WriteFileContent(string text, string path, Encoding encoding)
        {
            // Overwrites any existing file; Encoding.UTF8 writes a byte order mark.
            File.WriteAllText(path, text, encoding ?? Encoding.UTF8);
        }
    }
}
