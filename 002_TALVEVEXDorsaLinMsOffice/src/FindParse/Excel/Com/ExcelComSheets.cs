/*
 * Finds a worksheet in an open workbook by name, or by alias position when no name matches.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com
{
    /// <summary>
    /// 按名称（忽略首尾空格和大小写）查找工作表；找不到时把别名当作从1开始的位置
    /// </summary>
    internal static class ExcelComSheets
    {
        public static Worksheet Find(_Workbook book, string sheetName, int sheetNameAlias)
        {
            foreach (Worksheet sheet in book.Worksheets)
            {
                if (sheet.Name.Trim().Equals(sheetName, StringComparison.OrdinalIgnoreCase))
                {
                    return sheet;
                }
            }
            // With no name match among three sheets, alias 2 gives the second sheet, and alias 0
            // or 4 gives null.
            return sheetNameAlias > 0 && book.Worksheets.Count >= sheetNameAlias ? (Worksheet)book.Worksheets[sheetNameAlias] : null;
        }
    }
}
