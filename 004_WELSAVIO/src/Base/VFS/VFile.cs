/*
 * Path-based file handle over one SqliteVfs shared by every VFile, created when the class is first
 * used. Constructors normalise the path, and each operation passes it to the VFS. Whole-file reads
 * and writes go through the VFS stream, which saves content back when disposed.
 */
using System;
using System.Linq;

namespace WELSAVIO.Base.VFS
{
    public class VFile
    {
        private static readonly IVfsCore VfsCore = new SqliteVfs();

        private readonly string _path;

        public VFile(string path)
        {
            _path = CorrectPath(path);
        }

        public VFile(string parent,string path)
        {
            string sep = VfsCore.Separator();
            // Adds the separator only when parent lacks it, so ("docs", "a.txt") and ("docs/",
            // "a.txt") both give "docs/a.txt".
            if (parent.EndsWith(sep))
            {
                path = parent + path;
            }
            else
            {
                path = parent + sep + path;

            }
            _path = CorrectPath(path);

        }


        public VFile(VFile parent, VFile path)
            : this(parent._path, path._path)
        {
        }


        public VFile(VFile parent, string path)
            : this(parent._path, path)
        {
        }

        private static string CorrectPath(string path)
        {
            // Backslashes become "/", then doubled slashes collapse, so dir\sub\f gives
            // "dir/sub/f" and "a//b" gives "a/b".
            return path.Replace("\\","/").Replace("//", "/");
        }

        public bool IsFile()
        {
            return VfsCore.IsFile(_path);
        }

        public bool CreateFile()
        {
            throw new Exception("un-implementation code");
        }


        public bool IsDirectory()
        {
            return VfsCore.IsDirectory(_path);
        }

        public bool CreateDirectories()
        {
            throw new Exception("un-implementation code");
        }

        public long Length()
        {
            return VfsCore.Length(_path);
        }


        public bool Exists()
        {
            return VfsCore.Exists(_path);
        }

        public bool Delete()
        {
            return VfsCore.Delete(_path);
        }

        public  byte[] ReadAllBytes()
        {

            // A missing file yields a null stream and an empty array rather than an exception.
            // Disposing the stream also writes its content back through Flush.
            using (var inputStream  =VfsCore.CreateStream(_path,false))
            {
                if (inputStream != null)
                {
                    using (var outputStream =  new System.IO.MemoryStream())
                    {
                        while (true)
                        {
                            var buffers = new byte[1024 * 1024 * 8];
                            
                            // Reads in 8 MB chunks until Read returns 0.
                            var size = inputStream.Read(buffers,0,buffers.Length);
                            if (size <= 0) {
                                break;
                            }
                            outputStream.Write(buffers,0,size);
                        }
                        return outputStream.ToArray();
                    }

                }
            }
            return new byte[]{};

        }

        public void WriteAllBytes(byte[] data)
        {
            using (var outputStream = VfsCore.CreateStream(_path, true))
            {
                // The first write at position 0 truncates, so existing "abcdef" written with "xy"
                // becomes "xy". The content is saved when the stream is disposed.
                outputStream.Write(data,0,data.Length);
            }
           
        }

        public System.IO.Stream CreateStream()
        {
            // The caller owns the returned stream and must flush or dispose it for writes to be
            // saved.
            return VfsCore.CreateStream(_path,true);
        }


        public String Path()
        {
            return _path;
        }
    }


}
