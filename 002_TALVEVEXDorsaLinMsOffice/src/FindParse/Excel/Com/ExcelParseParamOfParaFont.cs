/*
 * Reads a formula, number format, alignment, size, filter or data-validation setting from a
 * worksheet over COM and returns it as text. The key in OpvbKey.PropKey is parsed into
 * ExcelParaFontEnu, and the sheet is looked up by SheetName or SheetNameAlias. The switch then
 * reads either the range built from Row and Col or the sheet itself. Failures go to ErrInfo; only
 * an input that is not a workbook throws.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com
{
    /// <summary>
    /// 单元格公式、格式、筛选和数据有效性查找参数的Com实现：单元格为Row（到Col）
    /// </summary>
    public class ExcelParseParamOfParaFont : AbstracExcelParamOfParaFont
    {
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            _Workbook book = obj as _Workbook;
            if (book == null)
            {
                throw new IllegalMarkParamException("ExcelParseParamOfParaFont", "不是要求的MSExcel._Workbook类型！");
            }
            ExcelParaFontEnu paraFontEnu = ExcelParaFontEnu.NotSupport;
            try
            {
                // The key is matched without regard to case; an unknown key becomes NotSupport.
                paraFontEnu = (ExcelParaFontEnu)Enum.Parse(typeof(ExcelParaFontEnu), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                paraFontEnu = ExcelParaFontEnu.NotSupport;
            }
            KsAnswerOfString ksAnswer = new KsAnswerOfString();
            if (paraFontEnu == ExcelParaFontEnu.NotSupport)
            {
                ksAnswer.ErrInfo = "不支持的属性类型！";
                return ksAnswer;
            }
            Worksheet sheet = ExcelComSheets.Find(book, SheetName, SheetNameAlias);
            if (sheet == null)
            {
                ksAnswer.ErrInfo = "参数指定的sheet:'" + SheetName + "'不存在！";
                return ksAnswer;
            }
            // The sheet is held as dynamic so AutoFilterMode and AutoFilter bind at run time.
            dynamic ws = sheet;
            // Row empty leaves cell null, and only the two filter keys read no cell. Row alone,
            // such as "B2:D5", is used as the address; Row "B2" with Col "D5" names the same range
            // by its corners.
            dynamic cell = string.IsNullOrEmpty(Row) ? null : string.IsNullOrEmpty(Col) ? sheet.Range[Row] : sheet.Range[Row, Col];
            object value = null;
            switch (paraFontEnu)
            {
                case ExcelParaFontEnu.FindFormula: value = cell.Formula; break;
                case ExcelParaFontEnu.FindNumberFormat: value = cell.NumberFormat; break;
                case ExcelParaFontEnu.HasFormula: value = cell.HasFormula; break;
                case ExcelParaFontEnu.Alignment: value = cell.HorizontalAlignment; break;
                case ExcelParaFontEnu.V_Alignment: value = cell.VerticalAlignment; break;
                case ExcelParaFontEnu.CellRowHeightOfRange: value = cell.RowHeight; break;
                case ExcelParaFontEnu.CellColWidthOfRange: value = cell.ColumnWidth; break;
                // Works at sheet level: True when the sheet has AutoFilter arrows.
                case ExcelParaFontEnu.IsFiltCriteria: value = ws.AutoFilterMode; break;
                //筛选区域，去掉$，如A1:F20
                case ExcelParaFontEnu.FilterDatabaseRange: value = ws.AutoFilterMode ? ((string)ws.AutoFilter.Range.Address).Replace("$", "") : ""; break;
                // The validation members are read from the range given by Row and Col.
                case ExcelParaFontEnu.DataValidationType: value = cell.Validation.Type; break;
                case ExcelParaFontEnu.DataValidationFormula: value = cell.Validation.Formula1; break;
                case ExcelParaFontEnu.DataValidationShowDropDown: value = cell.Validation.InCellDropdown; break;
                case ExcelParaFontEnu.DataValidationDesc: value = cell.Validation.InputMessage; break;
                case ExcelParaFontEnu.GetCellValueLst:
                    List<string> texts = new List<string>();
                    // Each cell's displayed text is added in the order Cells gives; A1:C1 holding
                    // "x", empty and "z" gives "x||z".
                    foreach (dynamic c in cell.Cells)
                    {
                        texts.Add(Convert.ToString(c.Text));
                    }
                    value = string.Join("|", texts);
                    break;
                // Reached for a parsed value with no case, such as a numeric key.
                default:
                    ksAnswer.ErrInfo = "不支持的属性类型！";
                    return ksAnswer;
            }
            // Booleans become "True" or "False", and a null value becomes "".
            ksAnswer.KsAnswerTxt = Convert.ToString(value);
            return ksAnswer;
        }
    }
}
