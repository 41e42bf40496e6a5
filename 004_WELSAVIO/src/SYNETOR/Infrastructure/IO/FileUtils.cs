/*
 * Creates a directory or empties it, so the caller is left with an existing, empty folder.
 */
using System.IO;

namespace SYNETOR.Infrastructure.IO
{
    public static class FileUtils
    {
        /// <summary>
        /// 目录不存在时创建，存在时删除其中所有文件和子目录
        /// </summary>
        public static void EnsureDirectoryEmpty(string directory)
        {
            var info = new DirectoryInfo(directory);
            if (!info.Exists)
            {
                info.Create();
                return;
            }

            foreach (var file in info.GetFiles())
            {
                file.Delete();
            }

            foreach (var sub in info.GetDirectories())
            {
                // Passing true deletes each subfolder with everything inside it; without it, a
                // non-empty subfolder would throw IOException.
                sub.Delete(true);
            }
        }
    }
}
