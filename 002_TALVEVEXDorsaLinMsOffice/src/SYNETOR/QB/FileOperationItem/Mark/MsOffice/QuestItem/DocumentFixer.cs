/*
 * Repairs Office Open XML files in place by opening them as zip archives and rewriting parts.
 * FixWord removes markup from each header part of a Word document and saves. FixExcel first checks
 * xl/styles.xml. For officeType 2 it rewrites bracketed elapsed-time codes. When that part exceeds
 * 4 MB, a second pass removes every .xml part that fails to load as XML. It then reopens the
 * workbook with Spire.Xls and trims each sheet to 2000 rows and 50 columns. Both methods swallow
 * every exception, so the file keeps whatever was last saved.
 */
using Ionic.Zip;
using Spire.Xls;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace SYNETOR.QB.FileOperationItem.Mark.MsOffice.QuestItem
{
    public class DocumentFixer
    {
        public static void FixWord(string filePath)
        {
            try
            {
                // The lazy .+? stops at the first <w:text/> after each <w:dataBinding, and the
                // whole span is removed. Without Singleline, . does not cross newlines, so the
                // binding and its <w:text/> must sit on one line to match.
                var reg = new Regex(@"<w:dataBinding.+?<w:text/>");
                using (var zip = ZipFile.Read(filePath))
                {
                    // ToList snapshots the names, so the loop does not enumerate the entry
                    // collection that UpdateEntry changes.
                    foreach (var fileName in zip.EntryFileNames.ToList())
                    {
                        // The prefix matches parts such as word/header1.xml and word/header2.xml,
                        // but not the relationship files under word/_rels.
                        if (fileName.StartsWith(@"word/header"))
                        {
                            using (var reader = zip[fileName].OpenReader())
                                using (var streamReader = new StreamReader(reader, Encoding.UTF8))
                                {
                                    string content = streamReader.ReadToEnd();
                                    if (reg.IsMatch(content))
                                    {
                                        string strNew = reg.Replace(content, m => "");
                                        // The replacement lives only in the archive object until
                                        // Save writes it to disk.
                                        zip.UpdateEntry(fileName, strNew, Encoding.UTF8);
                                    }
                                }
                        }
                    }
                    // Save runs even when no header changed.
                    zip.Save();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only officeType 2 triggers the format rewrite, and the default is 5. The result is true
        /// whenever styles.xml is over 4 MB, even if the trimming later throws, because the flag is
        /// set first and exceptions are swallowed.
        /// </summary>
        public static bool FixExcel(string filePath, int officeType = 5)
        {
            bool resizeFile = false;
            try
            {
                using (var zip = ZipFile.Read(filePath))
                {
                    #region 检查文件格式，并进行必要的修正
                    // The part is found by exact name, and a workbook without it skips the whole
                    // check.
                    var fileName = zip.Entries.FirstOrDefault(z => z.FileName == @"xl/styles.xml");
                    if (fileName != null)
                    {
                        using (var reader = fileName.OpenReader())
                        {
                            // The limit is 4 * 1024 * 1024 = 4,194,304 bytes of the entry stream.
                            if (reader.Length > 4 * 1024 * 1024)
                            {
                                resizeFile = true;
                            }

                            // Only for officeType 2, bracketed elapsed-time codes followed by an
                            // escaped quote become plain codes, e.g. [hh]&quot; becomes hh&quot;.
                            if (officeType == 2)
                            {
                                using (var streamReader = new StreamReader(reader, Encoding.UTF8))
                                {
                                    string content = streamReader.ReadToEnd();
                                    string newContent = content.Replace(@"[hh]&quot;", @"hh&quot;")
                                        .Replace(@"[h]&quot;", @"h&quot;")
                                        .Replace(@"[mm]&quot;", @"mm&quot;")
                                        .Replace(@"[m]&quot;", @"m&quot;")
                                        .Replace(@"[ss]&quot;", @"ss&quot;")
                                        .Replace(@"[s]&quot;", @"s&quot;");
                                    // The part is updated and saved only when at least one
                                    // replacement happened.
                                    if (newContent != content)
                                    {
                                        zip.UpdateEntry(fileName.FileName, newContent, Encoding.UTF8);
                                        zip.Save();
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }

                // The file is reopened here, so this pass sees whatever the first pass saved.
                if (resizeFile)
                {
                    #region 修正文件
                    bool fileChanged = false;

                    using (var zip = ZipFile.Read(filePath))
                    {
                        //找到所有xml文件，逐一检查格式，找到错误的，则删除记录
                        foreach (var xmlFile in zip.Entries.Where(e => e.FileName.EndsWith(".xml")).ToList())
                        {
                            using (var reader = xmlFile.OpenReader())
                            {
                                //文件读入Xml对象模型
                                var xmlDoc = new XmlDocument();
                                try
                                {
                                    xmlDoc.Load(reader);
                                }
                                //如果读入错误，删除该文件
                                catch (Exception)
                                {
                                    fileChanged = true;
                                    // RemoveEntry alters the entry collection, which is why the
                                    // loop walks a ToList copy.
                                    zip.RemoveEntry(xmlFile);
                                }
                            }
                        }

                        // The archive is rewritten only when at least one part was removed, before
                        // Spire.Xls loads the file.
                        if (fileChanged)
                        {
                            zip.Save();
                        }
                    }


                    // These are the limits each sheet is trimmed to: 50 columns and 2000 rows.
                    int maxWidth = 50;
                    int maxHeight = 2000;

                    using (var workbook = new Workbook())
                    {
                        // The zip is already disposed at this point, and the file is read as the
                        // 2007 format.
                        workbook.LoadFromFile(filePath, ExcelVersion.Version2007);
                        //遍历每个工作表
                        int i = 0;
                        for (; i < workbook.Worksheets.Count; i++)
                        {
                            var sheet = workbook.Worksheets[i];
                            //取得工作表中行列数据
                            var rowCount = sheet.Rows.Count();
                            var colCount = sheet.Columns.Count();


                            //大于最大行数的，删除多余行
                            if (rowCount > maxHeight)
                            {
                                // Rows count from 1, so deletion starts after row maxHeight.
                                sheet.DeleteRow(maxHeight + 1, rowCount - maxHeight);
                            }

                            if (colCount > maxWidth)
                            {
                                // For example, with 60 columns, DeleteColumn(51, 10) removes
                                // columns 51 through 60 and leaves 50.
                                sheet.DeleteColumn(maxWidth + 1, colCount - maxWidth);
                            }
                        }
                        // The trimmed workbook overwrites the original file path.
                        workbook.SaveToFile(filePath, ExcelVersion.Version2007);
                    }
                    #endregion
                }
            }
            catch (Exception)
            {
            }
            
            return resizeFile;
        }
    }
}
