/*
 * Reads one property of an Excel table (ListObject) on a chosen worksheet through COM interop and
 * returns it as a string answer. The property key is parsed into ExcelTableEnu, the sheet is found
 * by SheetName or SheetNameAlias, and the table is picked by its 1-based position FndTableIndex.
 * FndTable reports existence as "true" or "false", while the other properties report a missing
 * sheet or table through ErrInfo.
 */
using Microsoft.Office.Interop.Excel;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using System;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com
{
    /// <summary>
    /// 表的扩展属性查找和解析相关参数类的Com实现（暂实现的为格式类型的扩展属性查找和解析相关参数类）
    /// </summary>
    public class ExcelParseParamOfTableCom : AbstracExcelParamOfTable
    {
        /// <summary>
        /// 获取表相关的考生答案：表为SheetName工作表中的第FndTableIndex个表
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            _Workbook book = obj as _Workbook;
            if (book == null)
            {
                throw new IllegalMarkParamException("ExcelParseParamOfTableCom", "不是要求的MSExcel._Workbook类型！");
            }
            ExcelTableEnu tableEnu = ExcelTableEnu.NotSupport;
            try
            {
                // The parse ignores case; an unknown key throws and falls back to NotSupport.
                tableEnu = (ExcelTableEnu)Enum.Parse(typeof(ExcelTableEnu), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                tableEnu = ExcelTableEnu.NotSupport;
            }
            KsAnswerOfString ksAnswer = new KsAnswerOfString();
            if (tableEnu == ExcelTableEnu.NotSupport)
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
            dynamic tables = ((dynamic)sheet).ListObjects;
            // A table exists only for a positive index no larger than the ListObjects count; with
            // 2 tables, FndTableIndex 3 gives false.
            bool exist = FndTableIndex > 0 && tables.Count >= FndTableIndex;
            if (tableEnu == ExcelTableEnu.FndTable)
            {
                ksAnswer.KsAnswerTxt = exist ? "true" : "false";
                return ksAnswer;
            }
            if (!exist)
            {
                ksAnswer.ErrInfo = "在指定的sheet'" + sheet.Name + "'中未找到第【" + FndTableIndex + "】个表";
                return ksAnswer;
            }
            // ListObjects is 1-based, so FndTableIndex 1 is the first table on the sheet.
            dynamic table = tables[FndTableIndex];
            switch (tableEnu)
            {
                case ExcelTableEnu.ExcelTableStyle: ksAnswer.KsAnswerTxt = table.TableStyle.Name; break;
                case ExcelTableEnu.ColAutoFilter: ksAnswer.KsAnswerTxt = table.ShowAutoFilter.ToString(); break;
                case ExcelTableEnu.ExcelTableName: ksAnswer.KsAnswerTxt = table.Name; break;
                // Dollar signs are removed, turning "$B$2:$E$9" into "B2:E9".
                case ExcelTableEnu.ExcelTableRange: ksAnswer.KsAnswerTxt = ((string)table.Range.Address).Replace("$", ""); break;
                case ExcelTableEnu.ExcelTableShowHeaders: ksAnswer.KsAnswerTxt = table.ShowHeaders.ToString(); break;
            }
            // Enum members without a case in the switch leave KsAnswerTxt unset.
            return ksAnswer;
        }
    }
}
