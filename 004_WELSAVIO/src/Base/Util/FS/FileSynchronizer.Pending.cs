using System;
using System.IO;
using System.Net;

namespace WELSAVIO.Base.Util.FS
{
    /// <summary>
    /// Pending: the jsbridge branch brings FileSynchronizer; this holds what the exam engine uses until then.
    /// Delete it when that lands.
    /// </summary>
    public static class FileSynchronizer
    {
        /// <summary>
        /// 考生目录的根目录，每个考生在其下按准考证号有自己的目录
        /// </summary>
        public static string KsFileDirectory { get; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KsFiles");

        public static void Sync(string url, Stream outputStream)
        {
            using (var response = WebRequest.Create(url).GetResponse())
            using (var input = response.GetResponseStream())
            {
                input.CopyTo(outputStream);
            }
        }
    }
}
