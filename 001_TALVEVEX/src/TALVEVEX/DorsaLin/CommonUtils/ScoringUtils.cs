/*
 * Checks whether a Microsoft Office or WPS document exceeds its size limit, and shortens long
 * description text for display. Both size checks measure the file in megabytes and compare it with
 * the limits from ParamCfgConst, chosen by extension. OmitCharacter keeps the start and end of a
 * description within the length limit that ParamCfgConst provides.
 */
using System;
using System.IO;

namespace TALVEVEX.DorsaLin.CommonUtils
{
    /// <summary>
    /// 评分相关工具类
    /// </summary>
    public class ScoringUtils
    {
        /// <summary>
        /// 判断是否超过文件大小
        /// </summary>
        /// <param name="fi"></param>
        /// <returns>文件是否过大</returns>
        public static bool IsExceedFileSize(FileInfo fi)
        {
            // Extension matching ignores case, so ".DOCX" counts the same as ".docx". Files with
            // any other extension never count as too large.
            string fileExt = fi.Extension;
            // Bytes are divided by 1024 twice to get megabytes as a fraction. For example,
            // 3,145,728 bytes is 3.0, which passes a limit of 3 because the test is strictly
            // greater-than.
            double size = fi.Length / 1024d / 1024d;
            if (".docx".Equals(fileExt, StringComparison.OrdinalIgnoreCase))
            {
                if (size > ParamCfgConst.GetMsOfficeWordFileSize())
                {
                    return true;
                }
            }
            else if (".xlsx".Equals(fileExt, StringComparison.OrdinalIgnoreCase))
            {
                if (size > ParamCfgConst.GetMsOfficeExcelFileSize())
                {
                    return true;
                }
            }
            else if (".pptx".Equals(fileExt, StringComparison.OrdinalIgnoreCase))
            {
                if (size > ParamCfgConst.GetMsOfficePptFileSize())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 判断是否超过文件大小
        /// </summary>
        /// <param name="fi"></param>
        /// <returns>文件是否过大</returns>
        public static bool IsExceedFileSizeOfKs(FileInfo fi)
        {
            // These are the WPS counterparts (.wps, .et, .dps). They reuse the same Word, Excel
            // and PPT limits as the Microsoft formats.
            string fileExt = fi.Extension;
            double size = fi.Length / 1024d / 1024d;
            if (".wps".Equals(fileExt, StringComparison.OrdinalIgnoreCase))
            {
                if (size > ParamCfgConst.GetMsOfficeWordFileSize())
                {
                    return true;
                }
            }
            else if (".et".Equals(fileExt, StringComparison.OrdinalIgnoreCase))
            {
                if (size > ParamCfgConst.GetMsOfficeExcelFileSize())
                {
                    return true;
                }
            }
            else if (".dps".Equals(fileExt, StringComparison.OrdinalIgnoreCase))
            {
                if (size > ParamCfgConst.GetMsOfficePptFileSize())
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// 描述信息中，如果中文与英文字符的总长度大于配置文件中的设置，只截取首尾部分
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string OmitCharacter(string str)
        {
            // When the length exceeds the limit, half the limit is kept from each end with
            // "......" between them. For example, a limit of 10 and a 25-character string give the
            // first 5 characters, the dots, then the last 5.
            var charCount = ParamCfgConst.GetScoringDescCharSize();
            if (str.Length > charCount)
            {
                // Integer division drops a remainder, so an odd limit such as 11 keeps 5
                // characters at each end.
                var head = str.Substring(0, charCount / 2);
                head += "......";

                head += str.Substring(str.Length - charCount / 2, charCount / 2);
                return head;
            }

            return str;
        }
    }
}
