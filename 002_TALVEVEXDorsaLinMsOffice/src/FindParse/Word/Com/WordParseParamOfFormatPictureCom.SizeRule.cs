/*
 * Checks a shape's width and height against ranges given as "min-max" text, returning true only
 * when every enabled dimension falls inside its range.
 */
using System;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using Microsoft.Office.Interop.Word;
using static TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon.MsOfficeConvert;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    /// <summary>
	/// Word文件参数类
    /// [函数  图片格式检查]格式参数
    /// 以包含形状的InlineShape或Shape格式，对形状的长宽、边距等进行一系列格式检查（应用于附件试题作答前检查）
    /// </summary>
    public partial class WordParseParamOfFormatPictureCom : AbstractWordParseParamOfFormatPicture
    {
        //根据定义格式检查形状是否满足要求，满足返回真
        private bool IsRuleShapeBySize(dynamic s, string ruleWidth, string ruleHeight)
        {
            // Starts true so that a shape passes when neither Define2 nor Define3 is set; each
            // failing dimension only clears it.
            bool ret = true;
            if (!string.IsNullOrEmpty(Define2))
            {
                double curWidth = PToCm(s.Width);
                // The range text is split at its first hyphen, so "5-10" gives a minimum of 5 and
                // a maximum of 10; text without a hyphen makes Substring throw.
                var curMinWidth = Convert.ToDouble(ruleWidth.Substring(0, ruleWidth.IndexOf("-")));
                var curMaxWidth = Convert.ToDouble(ruleWidth.Substring(ruleWidth.IndexOf("-") + 1));
                // Both bounds are inclusive, and the negated comparisons also reject a NaN width.
                if (!(curWidth >= curMinWidth) || !(curWidth <= curMaxWidth))
                {
                    ret = false;
                }
            }

            if (!string.IsNullOrEmpty(Define3))
            {
                // Height uses the same parsing and inclusive range test as width.
                double curHeight = PToCm(s.Height);
                var curMinHeight = Convert.ToDouble(ruleHeight.Substring(0, ruleHeight.IndexOf("-")));
                var curMaxHeight = Convert.ToDouble(ruleHeight.Substring(ruleHeight.IndexOf("-") + 1));
                if (!(curHeight >= curMinHeight) || !(curHeight <= curMaxHeight))
                {
                    ret = false;
                }
            }
            return ret;
        }

    }
}
