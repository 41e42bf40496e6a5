using System;
using System.IO;
using System.Text;
using Ionic.Zip;
using Ionic.Zlib;

namespace SYNETOR.Infrastructure.IO.Compression
{
    public class CompressArchiveSettings
    {
        /// <summary>Best compression; entry names in UTF-8 so that Chinese file names survive.</summary>
        public static readonly CompressArchiveSettings Default = new CompressArchiveSettings();

        public CompressionLevel Level { get; set; } = CompressionLevel.BestCompression;
        public Encoding EntryNameEncoding { get; set; } = Encoding.UTF8;
    }

    /// <summary>
    /// Zip archives in the format WinZip reads.
    /// </summary>
    public class WinzipCompressHandler
    {
        public static readonly WinzipCompressHandler Instance = new WinzipCompressHandler();

        /// <summary>
        /// Packs a folder (its content, at the archive's root) or a single file into archivePath,
        /// replacing an archive already there. A password, if given, encrypts the entries.
        /// </summary>
        public void CompressArchive(string archivePath, string sourcePath, string password,
            EventHandler<SaveProgressEventArgs> progress, CompressArchiveSettings settings)
        {
            using (var zip = new ZipFile(settings.EntryNameEncoding))
            {
                zip.CompressionLevel = settings.Level;
                zip.Password = password;
                if (progress != null) zip.SaveProgress += progress;
                if (Directory.Exists(sourcePath))
                {
                    zip.AddDirectory(sourcePath, "");
                }
                else
                {
                    zip.AddFile(sourcePath, "");
                }
                zip.Save(archivePath);
            }
        }
    }
}
