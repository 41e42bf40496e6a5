/*
 * Builds a text value from a Word shape's size or position, used when matching picture formats.
 * The requested enum value picks which shape properties are read. Sizes are converted from points
 * to centimetres and formatted with a pattern taken from Define3. Position parts are chosen by
 * phrases found in Define1 and joined with '#'.
 */
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using System;
using Microsoft.Office.Interop.Word;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    /// <summary>
    /// 搜索Word域的参数（图片格式）（Com）
    /// </summary>
    public partial class WordParseParamOfFormatPictureCom 
        : WordParseParam.AbstractWordParseParamOfFormatPicture
    {

        #region 16_22_图片格式（关键字全包含）

        /// <summary>
        /// 图片尺寸
        /// </summary>
        /// <param name="s"></param>
        /// <param name="wordFPEnu"></param>
        /// <returns></returns>
        private string PicAttr(dynamic s, WordFormatPictureEnum wordFPEnu)
        {
            string returnStr = "";
            string unitStr = "";
            // Only the text after "尺寸格式：" up to the first "####" is used as the number format;
            // without the marker, unitStr stays empty and ToString uses its default format.
            if (Define3.Contains("尺寸格式："))
            {
                string strs = Define3.Substring(Define3.IndexOf("尺寸格式：") + "尺寸格式：".Length);
                //思路：多种尺寸的情况下，只搜索第一种尺寸
                unitStr = strs.Split(new string[] { "####" }, StringSplitOptions.RemoveEmptyEntries)[0];
            }
            switch (wordFPEnu)
            {
                case WordFormatPictureEnum.PicWidth_CM:
                    // Size results end with "|", which the final Trim('#') leaves in place.
                    returnStr += MsOfficeConvert.PToCm(s.Width).ToString(unitStr) + "|";
                    break;
                case WordFormatPictureEnum.PicHeight_CM:
                    returnStr += MsOfficeConvert.PToCm(s.Height).ToString(unitStr) + "|";
                    break;
                case WordFormatPictureEnum.PicSize_CM:
                    // Width and height in centimetres are joined as "width*height|".
                    returnStr += string.Format("{0}*{1}" + "|", MsOfficeConvert.PToCm(s.Width).ToString(unitStr), MsOfficeConvert.PToCm(s.Height).ToString(unitStr));
                    break;
                case WordFormatPictureEnum.PicAlignment:
                    if (Define1.Contains("相对于"))
                    {
                        // Both relative-position enum values are written by name, vertical first.
                        returnStr += ((WdRelativeVerticalPosition)s.RelativeVerticalPosition).ToString() + "#";
                        returnStr += ((WdRelativeHorizontalPosition)s.RelativeHorizontalPosition).ToString() + "#";

                    }
                    if (Define1.Contains("水平对齐"))
                    {
                        // This offset is in points and is not converted to centimetres.
                        returnStr += (s.Left - s.LeftRelative).ToString() + "#";
                    }
                    if (Define1.Contains("垂直对齐"))
                    {
                        returnStr += (s.Top - s.TopRelative).ToString() + "#";
                    }
                    if (Define1.Contains("左边距"))
                    {
                        returnStr += MsOfficeConvert.PToCm(s.Left).ToString() + "#";
                    }
                    if (Define1.Contains("上边距"))
                    {
                        returnStr += MsOfficeConvert.PToCm(s.Top).ToString() + "#";
                    }
                    break;
                default: break;
            }
            // Trimming removes the '#' left after the last position part; unmatched enum values
            // return an empty string.
            return returnStr.Trim('#');
        }

        #endregion

    }
}
