/*
 * Stores a virtual file system in one SQLite table, with one row per file path holding its bytes
 * and length. Directories need no rows of their own. A path counts as a directory when a
 * directory-type row has it or when any row's path starts with it plus "/". Whole files move in
 * and out of the table at once. VfsStream loads a file into memory on open and saves it all back
 * through WriteAllBytes on Flush and Dispose.
 */
using System;
using System.Linq;
using System.IO;
using WELSAVIO.Base.Util;
using SqlSugar;

namespace WELSAVIO.Base.VFS
{
    /// <summary>
    /// 虚拟文件系统
    /// </summary>
    public class SqliteVfs : IVfsCore
    {
        /// <summary>
        /// Separator used both by VFile to join paths and by the directory prefix query.
        /// </summary>
        public const string PathSeparator = "/";
        

        private readonly SqlSugarClient _client;

        #region Entities

        /// <summary>
        /// 文件类型
        /// </summary>
        public  const int FileTypeFile = 1;
        /// <summary>
        /// 目录类型
        /// </summary>
        public  const int FileTypeDirectory = 2;

        /// <summary>
        /// 文件
        /// </summary>
        private class FileEntry
        {
            /// <summary>
            /// 文件路径
            /// </summary>
            [SugarColumn(IsPrimaryKey = true)]
            public string Path { get; set; }
            
            /// <summary>
            /// 文件大小
            /// </summary>
            public long Length { get; set; }

            /// <summary>
            /// 文件数据
            /// </summary>
            public byte[] Data { get; set; }

            /// <summary>
            /// 文件类型 <see cref="FileTypeFile"/> <see cref="FileTypeDirectory"/>
            /// </summary>
            public int Type { get; set; }

        }

        #endregion

        #region Methods

        public SqliteVfs()
        {
            // Connections close after each operation, and InitTables creates the FileEntry table
            // if it does not exist yet.
            _client = new SqlSugarClient(
                new ConnectionConfig()
                {
                    ConnectionString = NativeUtils.GetConnectString(),
                    DbType =DbType.Sqlite,
                    IsAutoCloseConnection = true,
                    InitKeyType = InitKeyType.Attribute
                });
            _client.CodeFirst.InitTables(typeof(FileEntry));
        }

        #region IVfsCore

        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <returns>文件是否存在</returns>
        public bool Exists(string path)
        {
            // True for stored files and also for directories that exist only as prefixes of stored
            // paths.
            return IsExistsFile(path) || IsExistsDirectory(path);
        }

        /// <summary>
        /// 读取文件
        /// </summary>
        /// <param name="path">要读取的文件</param>
        /// <returns>读取到的内容</returns>
        public byte[] ReadAllBytes(string path)
        {
            // Only exact rows are read. A path that exists only as a directory prefix has no row,
            // so it throws too.
            var entry = GetFileEntry(path);
            if (entry == null) throw new Exception("File not exists");
            return entry.Data ?? new byte[] {};
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="path">被删除的文件</param>
        /// <returns>是否删除</returns>
        public bool Delete(string path)
        {
            // Removes only the exact row, never the paths beneath it. A prefix-only directory
            // therefore returns false.
            return _client.Deleteable<FileEntry>().Where(it => it.Path == path)
                .ExecuteCommandHasChange();
        }

        /// <summary>
        /// 向文件写入数据
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="data">文件数据</param>
        public void WriteAllBytes(string path, byte[] data)
        {
            if (string.IsNullOrEmpty(path))
                throw new Exception("File path is in-correct");

            // Writing "a/b" while "a/b/c" is stored throws, since that prefix makes "a/b" a
            // directory.
            if (IsDirectory(path))
                throw new Exception("File path  is a directory.");


            if (data == null)
                data = new byte[] { };

            // Saveable inserts the row, or updates it when the path already exists, replacing data
            // and length together.
            _client.Saveable(
                 new FileEntry
                 {
                     Path = path, Type = FileTypeFile, Data = data, Length = data.Length
                 }).ExecuteCommand();
        }

        /// <summary>
        /// 是否为文件夹类型 
        /// </summary>
        /// <param name="path"></param>
        /// <returns>是否是文件夹</returns>
        public bool IsDirectory(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) return false;
            var entry = GetFileEntry(path);
            // A directory-type row decides first; otherwise the prefix query does.
            if (entry != null && entry.Type == FileTypeDirectory) return true;

            return IsExistsDirectory(path);
        }

        /// <summary>
        /// 文件长度
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <returns>文件长度 如果文件不存在 -1</returns>
        public long Length(string path)
        {
            long fileNotFoundCode = -1;

            if (!Exists(path)) return fileNotFoundCode;
            // The directory case follows the existence check, so a prefix-only directory gives 0
            // and a missing path gives -1.
            if (IsDirectory(path)) return 0;

            return GetFileEntry(path).Length;
        }

        /// <summary>
        /// 打开文件流
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="createFileIfNeed">文件不存在是否创建</param>
        /// <returns>文件流</returns>
        public Stream CreateStream(string path, bool createFileIfNeed)
        {
            // Without createFileIfNeed, only a stored file opens; a missing path or a prefix-only
            // directory returns null.
            if (!IsExistsFile(path) && !createFileIfNeed) return null;

            return new VfsStream(this, path);
        }

        /// <summary>
        /// 是否是文件
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <returns>一定存在且是文件类型</returns>
        public bool IsFile(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) return false;
            var entry = GetFileEntry(path);
            if (entry == null) return false;
            return entry.Type == FileTypeFile;
        }

        public string Separator()
        {
            return PathSeparator;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// 文件流实现
        /// </summary>
        private class VfsStream : Stream
        {
            /// <summary>
            /// The owning VFS and path are where Flush writes back; all reads and writes go to the
            /// in-memory copy in _realStream.
            /// </summary>
            private readonly SqliteVfs _sqliteVfs;
            private readonly string _path;
            private readonly MemoryStream _realStream;
            /// <summary>
            /// Cleared by the first Write so that only that write can truncate.
            /// </summary>
            private bool IsFirstWritten { get; set; } = true;


            public VfsStream(SqliteVfs sqliteVfs, string path)
            {
                _sqliteVfs = sqliteVfs;
                _path = path;
                // Loads the whole file and rewinds to 0, so reads start at the beginning; a stream
                // for a new path starts empty.
                if (sqliteVfs.Exists(path))
                {
                    var buffer = sqliteVfs.ReadAllBytes(path);
                    
                    _realStream = new MemoryStream();
                    _realStream.Write(buffer, 0, buffer.Length);
                    _realStream.Position = 0;
                    _realStream.SetLength(buffer.Length);
                }
                else
                {
                    _realStream = new MemoryStream();
                }
               
            }
            public override void Flush()
            {
               // Saves the full buffer on each call, whatever part of it changed.
               var buffer =  _realStream.ToArray();
               _sqliteVfs.WriteAllBytes(_path, buffer);
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                return _realStream.Seek(offset, origin);
            }

            public override void SetLength(long value)
            {
                _realStream.SetLength(value);
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                return _realStream.Read(buffer, offset, count);
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                // A first Write at position 0 truncates. With "abcdef", Seek(3) then
                // Write("x") leaves "abcxef", so appending and patching past the start work.
                if (IsFirstWritten)
                {
                    if (_realStream.Position == 0)
                        _realStream.SetLength(0);
                    IsFirstWritten = false;
                }
                _realStream.Write(buffer,offset,count);
            }

            public override bool CanRead => _realStream.CanRead;
            public override bool CanSeek => _realStream.CanSeek;
            public override bool CanWrite => _realStream.CanWrite;

            public override long Length => _realStream.Length;

            public override long Position
            {
                get => _realStream.Position;
                set => _realStream.Position = value;
            }
            protected override void Dispose(bool disposing)
            {
                // Flushing here saves on dispose even when nothing was written. Disposing a stream
                // opened for a missing path therefore creates an empty file.
                Flush();
                base.Dispose(disposing);
            }
        }



        private bool IsExistsFile(string path)
        {
            // Path is the primary key, so the count is 0 or 1.
            return _client.Queryable<FileEntry>().Where(it => it.Path == path).Count() == 1;
        }

        private  bool IsExistsDirectory(string path)
        {
            // LIKE with path + "/" + "%" matches the paths beneath it: "docs" matches "docs/a.txt"
            // but not "docs2/a.txt".
            return _client.Queryable<FileEntry>().Where("Path LIKE @Path", new { Path = path+Separator()+"%"  }).Any();
        }

        private  FileEntry GetFileEntry(string path)
        {
            // Callers treat a null result as meaning no such path.
            return _client.Queryable<FileEntry>().Where(it => it.Path == path).Single();
        }

        #endregion
        #endregion
    }
}
