/*
 * Reads one page-setup setting of a named worksheet in an open Excel workbook over COM and returns
 * it as text in a KsAnswerOfString. The key in OpvbKey.PropKey is parsed into ExcelPageSetupEnum,
 * the sheet is found by SheetName or SheetNameAlias, and a switch picks the PageSetup member to
 * read. Settings with several parts, such as header, footer, margins and page breaks, are joined
 * with '|'. A bad key or a missing sheet is reported in ErrInfo, while an input that is not a
 * workbook throws.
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
    /// 工作表页面设置查找参数的Com实现
    /// </summary>
    public class ExcelParseParamOfPageSetupCom : AbstracExcelParamOfPageSetup
    {
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // Any object that is not a _Workbook, null included, becomes null here and leads to
            // the exception below.
            _Workbook book = obj as _Workbook;
            if (book == null)
            {
                throw new IllegalMarkParamException("ExcelParseParamOfPageSetupCom", "不是要求的MSExcel._Workbook类型！");
            }
            ExcelPageSetupEnum pageSetupEnum = ExcelPageSetupEnum.NotSupport;
            try
            {
                // Parsing ignores case, so "papersize" and "PaperSize" give the same member.
                // Enum.Parse also accepts a numeric string such as "3"; if that number has no case
                // in the switch, value stays null.
                pageSetupEnum = (ExcelPageSetupEnum)Enum.Parse(typeof(ExcelPageSetupEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                // A key that names no member makes Enum.Parse throw, and it is treated as
                // unsupported.
                pageSetupEnum = ExcelPageSetupEnum.NotSupport;
            }
            KsAnswerOfString ksAnswer = new KsAnswerOfString();
            if (pageSetupEnum == ExcelPageSetupEnum.NotSupport)
            {
                ksAnswer.ErrInfo = "不支持的属性类型！";
                return ksAnswer;
            }
            // The sheet lookup happens only after the key is known to be valid, so a bad key is
            // reported even when the sheet is also missing.
            Worksheet sheet = ExcelComSheets.Find(book, SheetName, SheetNameAlias);
            if (sheet == null)
            {
                ksAnswer.ErrInfo = "参数指定的sheet:'" + SheetName + "'不存在！";
                return ksAnswer;
            }
            // PageSetup is read through dynamic, so each member binds by name at run time.
            dynamic ps = ((dynamic)sheet).PageSetup;
            object value = null;
            switch (pageSetupEnum)
            {
                case ExcelPageSetupEnum.PaperSize: value = ps.PaperSize; break;
                case ExcelPageSetupEnum.PaperOrientation: value = ps.Orientation; break;
                case ExcelPageSetupEnum.FitToPagesWide: value = ps.FitToPagesWide; break;
                case ExcelPageSetupEnum.FitToPagesTall: value = ps.FitToPagesTall; break;
                case ExcelPageSetupEnum.CenterHorizontally: value = ps.CenterHorizontally; break;
                case ExcelPageSetupEnum.CenterVertically: value = ps.CenterVertically; break;
                case ExcelPageSetupEnum.PrintArea: value = ps.PrintArea; break;
                case ExcelPageSetupEnum.PrintTitleRows: value = ps.PrintTitleRows; break;
                case ExcelPageSetupEnum.PrintTitleColumns: value = ps.PrintTitleColumns; break;
                //页眉、页脚：左|中|右
                case ExcelPageSetupEnum.Header: value = ps.LeftHeader + "|" + ps.CenterHeader + "|" + ps.RightHeader; break;
                case ExcelPageSetupEnum.Footer: value = ps.LeftFooter + "|" + ps.CenterFooter + "|" + ps.RightFooter; break;
                case ExcelPageSetupEnum.Zoom: value = ps.Zoom; break;
                case ExcelPageSetupEnum.HeaderMargin: value = ps.HeaderMargin; break;
                case ExcelPageSetupEnum.FooterMargin: value = ps.FooterMargin; break;
                //分页符：水平分页符所在的行号，以“|”连接
                case ExcelPageSetupEnum.PageBreaks:
                    List<string> rows = new List<string>();
                    // Each horizontal break adds the row of its Location, in collection order;
                    // breaks at rows 20 and 41 give "20|41", and a sheet with no breaks gives "".
                    foreach (dynamic pageBreak in ((dynamic)sheet).HPageBreaks)
                    {
                        rows.Add(pageBreak.Location.Row.ToString());
                    }
                    value = string.Join("|", rows);
                    break;
                //边距：上|下|左|右（磅）
                case ExcelPageSetupEnum.Margin: value = ps.TopMargin + "|" + ps.BottomMargin + "|" + ps.LeftMargin + "|" + ps.RightMargin; break;
            }
            // A null value, from a key with no case, becomes ""; booleans become "True" or
            // "False".
            ksAnswer.KsAnswerTxt = Convert.ToString(value);
            return ksAnswer;
        }
    }
}
