using System.IO;
using System.Net;

namespace WELSAVIO.Base.Util.FS
{
    public class FileSynchronizer
    {
        /// <summary>
        /// The folder holding the candidates' files (one folder per ticket number below it): the
        /// setting "ksFileDirectory", else "KS" in the application folder.
        /// </summary>
        public static string KsFileDirectory =>
            AppConfig.Get("ksFileDirectory", Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "KS"));

        /// <summary>
        /// Copies the remote resource (http, https or file URL) into output. A missing resource or
        /// an error answer throws WebException.
        /// </summary>
        public static void Sync(string url, Stream output)
        {
            using (var response = WebRequest.Create(url).GetResponse())
            using (var input = response.GetResponseStream())
            {
                input.CopyTo(output);
            }
        }
    }
}
