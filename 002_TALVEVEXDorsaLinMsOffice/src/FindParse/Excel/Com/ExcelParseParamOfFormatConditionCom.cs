/*
 * Reads one conditional-format property from a workbook opened through Excel COM interop and
 * returns it as text in a KsAnswerOfString. GetKsAnswer turns the property key into a
 * FormatConditionEnu value and finds the worksheet. It then takes the target range and reads one
 * or all of its conditional formats, passing each to GetFcPropValue. That method reads the
 * property late-bound on a dynamic object, so one path covers several condition kinds. Most
 * failures come back as ErrInfo on the answer; only a non-workbook input throws explicitly.
 */
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using MSExcel = Microsoft.Office.Interop.Excel;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System;
using System.Linq;
using System.Text;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com
{
    /// <summary>
    /// excel文档--Com对象的--条件格式解析参数
    /// </summary>
    public partial class ExcelParseParamOfFormatConditionCom: AbstractExcelParseParamOfFormatCondition
    {
        /// <summary>
        /// 解析 --条件格式--的方法
        /// </summary>
        public override IKsAnswer GetKsAnswer(Object obj, String scoringResourcePath)
        {
            var book = obj as MSExcel._Workbook;
            if (book == null) { throw new IllegalMarkParamException("ExcelParseParamOfFormatConditionCom", "不是要求的MSExcel._Workbook类型！"); }
            FormatConditionEnu formatConditionEnu = FormatConditionEnu.NotSupport;
            try
            {
                // Parsing ignores case; a key matching no member, or a null key, lands in the
                // catch and becomes NotSupport.
                formatConditionEnu = (FormatConditionEnu)Enum.Parse(typeof(FormatConditionEnu), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                formatConditionEnu = FormatConditionEnu.NotSupport;
            }
            var touAnswer = new KsAnswerOfString();
            if (formatConditionEnu == FormatConditionEnu.NotSupport)
            {
                touAnswer.ErrInfo = "不支持的属性类型！";
                return touAnswer;
            }
            bool isFind = false;
            var realExcelSheetName = string.Empty;
            foreach (MSExcel.Worksheet ws in book.Worksheets)
            {
                // The sheet name is trimmed and compared ordinally, ignoring case.
                // realExcelSheetName keeps the untrimmed name so the later Worksheets indexer
                // lookup matches exactly.
                if (ws.Name.Trim().Equals(this.SheetName, StringComparison.OrdinalIgnoreCase))
                {
                    realExcelSheetName = ws.Name;
                    isFind = true;
                    break;
                }
            }
            MSExcel.Worksheet excelWorkSheet = null;
            if (!isFind)
            {
                // If no name matches, SheetNameAlias is used as a 1-based sheet position: alias 2
                // in a three-sheet book picks the second sheet. SheetName is then overwritten with
                // that sheet's real name.
                if (this.SheetNameAlias >0 && book.Worksheets.Count >= this.SheetNameAlias)
                {
                    excelWorkSheet = (MSExcel.Worksheet)book.Worksheets[this.SheetNameAlias];
                    this.SheetName = excelWorkSheet.Name;
                }
                else
                {
                    touAnswer.ErrInfo = "参数指定的sheet:'" + this.SheetName + "'不存在！";
                    return touAnswer;
                }
            }
            else
            {
                excelWorkSheet = (MSExcel.Worksheet)book.Worksheets[realExcelSheetName];
            }
            // Row and Range are passed as the two corner arguments of the worksheet's Range
            // property.
            var fcRange = excelWorkSheet.Range[this.Row, this.Range];
            if (fcRange == null)
            {
                touAnswer.ErrInfo = "根据参数未找到指定的Range";
                return touAnswer;
            }
            var fcCount = fcRange.FormatConditions.Count;
            if (fcCount == 0)
            {
                touAnswer.ErrInfo = "没有设置条件格式";
                return touAnswer;
            }
            // This key only asks whether any conditional format exists. Having passed the
            // zero-count check, the answer is "True" without reading any condition.
            if (formatConditionEnu == FormatConditionEnu.IsFormatConditionsFormula)
            {
                touAnswer.KsAnswerTxt = "True";
                return touAnswer;
            }
            // An index above the count is an error. Zero or a negative index means every condition
            // is read.
            if (fcCount < this.Find_FormatConditionsIndex && this.Find_FormatConditionsIndex > 0)
            {
                touAnswer.ErrInfo = "在指定的sheet'" + realExcelSheetName + "'中未找到第【" + this.Find_FormatConditionsIndex + "】个条件格式...";
                return touAnswer;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i <= fcCount; i++)
            {
                dynamic fc = fcRange.FormatConditions[i];
                // With no index, each condition's value is appended with a trailing comma and a
                // line break. An exception is swallowed, which drops that condition: with three
                // conditions where the second lacks BarColor, the text is "v1," and "v3," on
                // separate lines.
                if (this.Find_FormatConditionsIndex <= 0)
                {
                    try
                    {
                        sb.AppendLine(this.GetFcPropValue(fc, formatConditionEnu) + ",");
                    }
                    catch { }
                }
                else
                {
                    // With an index, only that 1-based condition is read, with no trailing comma,
                    // and a failing property read here is not caught.
                    if (i == this.Find_FormatConditionsIndex)
                    {
                        sb.Append(this.GetFcPropValue(fc, formatConditionEnu));
                        break;
                    }
                }
            }//end for i
            touAnswer.KsAnswerTxt = sb.ToString();
            return touAnswer;
        }//end method

        /// <summary>
        /// 读取一个条件格式（FormatCondition、Databar、ColorScale或IconSetCondition）的指定属性
        /// </summary>
        private string GetFcPropValue(dynamic fc, FormatConditionEnu formatConditionEnu)
        {
            // Each case reads through dynamic dispatch, so a property missing on this condition's
            // COM type fails at run time. ColorScaleType returns the number of scale criteria, not
            // a type code. The range case strips "$", so "$A$1:$B$5" becomes "A1:B5". Any other
            // enum value yields an empty string.
            switch (formatConditionEnu)
            {
                case FormatConditionEnu.FormatConditionsFormula: return fc.Formula1.ToString();
                case FormatConditionEnu.FormatConditionsInteriorColor: return fc.Interior.Color.ToString();
                case FormatConditionEnu.FormatConditionsInteriorTintAndShade: return fc.Interior.TintAndShade.ToString();
                case FormatConditionEnu.FormatConditionsColor: return fc.Font.Color.ToString();
                case FormatConditionEnu.FormatConditionsBold: return fc.Font.Bold.ToString();
                case FormatConditionEnu.FormatConditionsRank: return fc.Rank.ToString();
                case FormatConditionEnu.FormatConditionsRange: return ((string)fc.AppliesTo.Address).Replace("$", "");
                case FormatConditionEnu.FormatConditionsBarFillType: return fc.BarFillType.ToString();
                case FormatConditionEnu.FormatConditionsBarColor: return fc.BarColor.Color.ToString();
                case FormatConditionEnu.FormatConditionsColorScaleType: return fc.ColorScaleCriteria.Count.ToString();
                case FormatConditionEnu.FormatConditionsIconSetType: return fc.IconSet.ID.ToString();
                case FormatConditionEnu.FormatConditionsBorderColor: return fc.Borders.Color.ToString();
                case FormatConditionEnu.FormatConditionsShowValue: return fc.ShowValue.ToString();
                default: return string.Empty;
            }
        }
    }//end class
}//end namespace
