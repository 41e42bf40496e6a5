/*
 * Reads a cell border's weight from an open Excel workbook through COM. It checks the workbook,
 * maps PropKey to an ExcelBorderEnu, and finds the sheet. It then picks one border of the cell or
 * range by BorderType and returns its Weight as text. Lookup failures come back as ErrInfo, which
 * IsMatchRule counts as wrong.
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
    /// 单元格边框查找参数的Com实现
    /// </summary>
    public class ExcelParseParamOfBorderCom : AbstractExcelParseParamOfBorder
    {
        /// <summary>
        /// BorderEnu各项（按声明顺序）对应的Excel边框序号（XlBordersIndex）；XlInBorder取整个范围的边框
        /// </summary>
        private static readonly int[] XlBordersIndex = { 0, 12, 11, 5, 6, 9, 7, 10, 8 };

        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            _Workbook book = obj as _Workbook;
            if (book == null)
            {
                // A wrong object type throws instead of returning ErrInfo.
                throw new IllegalMarkParamException("ExcelParseParamOfBorderCom", "不是要求的MSExcel._Workbook类型！");
            }
            ExcelBorderEnu borderEnu = ExcelBorderEnu.NotSupport;
            try
            {
                // Names are matched ignoring case; an unknown or null PropKey makes Enum.Parse
                // throw, which ends in NotSupport.
                borderEnu = (ExcelBorderEnu)Enum.Parse(typeof(ExcelBorderEnu), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                borderEnu = ExcelBorderEnu.NotSupport;
            }
            KsAnswerOfString ksAnswer = new KsAnswerOfString();
            if (borderEnu == ExcelBorderEnu.NotSupport)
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
            // With Range empty, Row alone is the address; otherwise Row and Range are the two
            // corners of the range.
            dynamic borders = (string.IsNullOrEmpty(Range) ? sheet.Range[Row] : sheet.Range[Row, Range]).Borders;
            dynamic border = BorderType == BorderEnu.XlInBorder ? borders : borders[XlBordersIndex[(int)BorderType]];
            //边框粗细
            ksAnswer.KsAnswerTxt = border.Weight.ToString();
            return ksAnswer;
        }
    }
}
