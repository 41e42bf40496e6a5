/*
 * Reads one content or format property of a cell range on a named worksheet over COM and returns
 * it as text. The key in OpvbKey.PropKey is parsed into ExcelParaFindEnum, the sheet is found by
 * SheetName or SheetNameAlias, and the range is built from Row and Range before a switch reads the
 * chosen member. Failures go to ErrInfo; only an input that is not a workbook throws.
 */
using System;
using Microsoft.Office.Interop.Excel;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com
{
    /// <summary>
    /// 单元格查找参数的Com实现：读取Row（到Range）所指单元格的内容和格式
    /// </summary>
    public class ExcelParseParamOfParaFindCom : AbstractExcelParseParamOfParaFind
    {
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            _Workbook book = obj as _Workbook;
            if (book == null)
            {
                throw new IllegalMarkParamException("ExcelParseParamOfParaFindCom", "不是要求的MSExcel._Workbook类型！");
            }
            ExcelParaFindEnum paraFindEnum = ExcelParaFindEnum.NotSupport;
            try
            {
                // Matching ignores case; a key that names no member throws and becomes NotSupport
                // in the catch below.
                paraFindEnum = (ExcelParaFindEnum)Enum.Parse(typeof(ExcelParaFindEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                paraFindEnum = ExcelParaFindEnum.NotSupport;
            }
            KsAnswerOfString ksAnswer = new KsAnswerOfString();
            if (paraFindEnum == ExcelParaFindEnum.NotSupport)
            {
                ksAnswer.ErrInfo = "不支持的属性类型！";
                return ksAnswer;
            }
            // A sheet that cannot be found returns an ErrInfo naming SheetName.
            Worksheet sheet = ExcelComSheets.Find(book, SheetName, SheetNameAlias);
            if (sheet == null)
            {
                ksAnswer.ErrInfo = "参数指定的sheet:'" + SheetName + "'不存在！";
                return ksAnswer;
            }
            // With Range null or empty, Row is the whole address, such as "A1" or "A1:C3".
            // Otherwise Row and Range are two corners: Row "A1" with Range "C3" gives A1:C3.
            dynamic cell = string.IsNullOrEmpty(Range) ? sheet.Range[Row] : sheet.Range[Row, Range];
            object value = null;
            switch (paraFindEnum)
            {
                // Text is the cell's displayed, formatted string. Value2 below is the raw value,
                // so a date comes back as a serial number.
                case ExcelParaFindEnum.FindContent: value = cell.Text; break;
                case ExcelParaFindEnum.GetCellValue: value = cell.Value2; break;
                case ExcelParaFindEnum.Formula: value = cell.Formula; break;
                case ExcelParaFindEnum.HasFormula: value = cell.HasFormula; break;
                case ExcelParaFindEnum.NumberFormat: value = cell.NumberFormat; break;
                case ExcelParaFindEnum.RowHeight: value = cell.RowHeight; break;
                case ExcelParaFindEnum.ColWidth: value = cell.ColumnWidth; break;
                // Reads the sheet's name, so the range built above is not used.
                case ExcelParaFindEnum.FindSheetName: value = sheet.Name; break;
                case ExcelParaFindEnum.Alignment: value = cell.HorizontalAlignment; break;
                case ExcelParaFindEnum.V_Alignment: value = cell.VerticalAlignment; break;
                case ExcelParaFindEnum.Orientation: value = cell.Orientation; break;
                case ExcelParaFindEnum.NotFont: value = cell.Font.Name; break;
                // Both font-colour keys read the same Font.Color value.
                case ExcelParaFindEnum.NotFontColor:
                case ExcelParaFindEnum.ExcelCellFontColor: value = cell.Font.Color; break;
                case ExcelParaFindEnum.Points: value = cell.Font.Size; break;
                case ExcelParaFindEnum.Bold: value = cell.Font.Bold; break;
                case ExcelParaFindEnum.ExcelCellFillColor: value = cell.Interior.Color; break;
                case ExcelParaFindEnum.InteriorThemeColor: value = cell.Interior.ThemeColor; break;
                case ExcelParaFindEnum.InteriorTintAndShade: value = cell.Interior.TintAndShade; break;
                case ExcelParaFindEnum.IsWrapText: value = cell.WrapText; break;
                case ExcelParaFindEnum.MergeCells: value = cell.MergeCells; break;
                case ExcelParaFindEnum.IsLocked: value = cell.Locked; break;
                case ExcelParaFindEnum.FormulaHidden: value = cell.FormulaHidden; break;
                // A cell with no comment gives "" instead of calling Text on null.
                case ExcelParaFindEnum.CommentText: value = cell.Comment == null ? "" : cell.Comment.Text(); break;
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
