/*
 * Abstracts path-based storage: existence and file-or-directory checks, deletion, length, opening
 * a stream (optionally creating the file), and the path separator.
 */
namespace WELSAVIO.Base.VFS
{
    public interface IVfsCore
    {
        bool Exists(string path);
        bool Delete(string path);
        bool IsFile(string path);
        bool IsDirectory(string path);
        long Length(string path);
        System.IO.Stream CreateStream(string path,bool createFileIfNeed);
        string Separator();
    }
}
