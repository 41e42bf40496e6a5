using System.IO;

namespace WELSAVIO.Base.Util
{
    /// <summary>
    /// The application's own files (pages, scripts, images) under the application folder.
    /// </summary>
    public class ResourceMgr
    {
        private static readonly ResourceMgr Mgr = new ResourceMgr();

        public static ResourceMgr Instance()
        {
            return Mgr;
        }

        /// <summary>
        /// The name is relative to the application folder, with either separator, leading ones
        /// included ("\\Resource\\Preload\\Common.js"). Returns null when there is no such file.
        /// </summary>
        public Stream GetResource(string name)
        {
            var relative = name.Replace('\\', '/').TrimStart('/');
            var path = Path.Combine(System.Windows.Forms.Application.StartupPath, relative);
            return File.Exists(path) ? File.OpenRead(path) : null;
        }
    }
}
