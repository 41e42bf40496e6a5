/*
 * Repairs an Open XML package in place. Each .rels entry is loaded, and every external target that
 * System.Uri cannot parse is replaced with the handler's result. Only if something changed is the
 * package saved to memory and copied back over the input stream.
 */
using Ionic.Zip;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace SYNETOR.QB.FileOperationItem.Mark.MsOffice.QuestItem
{
    /// <summary>
    /// 修复文档中不合法的超链接地址，使文档能以Open XML方式打开
    /// </summary>
    public class UriFixer
    {
        /// <summary>
        /// 将包（可读写的流）中各关系文件里无法解析的外部链接地址替换为invalidUriHandler给出的地址
        /// </summary>
        public static void FixInvalidUri(Stream fs, Func<string, Uri> invalidUriHandler)
        {
            XNamespace relNs = "http://schemas.openxmlformats.org/package/2006/relationships";
            MemoryStream fixedStream = new MemoryStream();
            bool changed = false;
            using (var zip = ZipFile.Read(fs))
            {
                // ToList takes a snapshot of the entries so that UpdateEntry can replace them
                // during the loop.
                foreach (var entry in zip.Entries.Where(e => e.FileName.EndsWith(".rels")).ToList())
                {
                    XDocument rels;
                    using (var reader = entry.OpenReader())
                    {
                        rels = XDocument.Load(reader);
                    }
                    // Only relationships with TargetMode External are checked; internal part
                    // targets are left as they are.
                    var broken = rels.Descendants(relNs + "Relationship")
                        .Where(r => (string)r.Attribute("TargetMode") == "External" && !Uri.TryCreate((string)r.Attribute("Target"), UriKind.RelativeOrAbsolute, out Uri uri))
                        .ToList();
                    if (broken.Count > 0)
                    {
                        broken.ForEach(r => r.SetAttributeValue("Target", invalidUriHandler((string)r.Attribute("Target")).ToString()));
                        zip.UpdateEntry(entry.FileName, rels.ToString(SaveOptions.DisableFormatting), Encoding.UTF8);
                        changed = true;
                    }
                }
                // The package is saved while the ZipFile is still open, since unchanged entries
                // are still read from fs.
                if (changed)
                {
                    zip.Save(fixedStream);
                }
            }
            if (changed)
            {
                // fs must be writable and seekable. It is truncated and overwritten only after
                // reading has finished, and an unchanged package is never rewritten.
                fs.SetLength(0);
                fixedStream.WriteTo(fs);
                fs.Flush();
            }
        }

        /// <summary>
        /// 不合法的链接地址统一替换为占位地址
        /// </summary>
        public static Uri FixUri(string brokenUri)
        {
            // Ignores brokenUri and returns the same address for every input, so it fits the
            // invalidUriHandler parameter of FixInvalidUri.
            return new Uri("http://broken-link/");
        }
    }
}
