using System.IO;

namespace SYNETOR.Infrastructure.IO
{
    public static class FileExtensions
    {
        /// <summary>
        /// Deletes the file if it exists, read-only or not; a missing file is fine.
        /// </summary>
        public static void EnsureFileDeleted(this string path)
        {
            if (!File.Exists(path)) return;
            File.SetAttributes(path, FileAttributes.Normal);
            File.Delete(path);
        }
    }
}
