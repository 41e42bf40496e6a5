/*
 * Abstract base for title search parameters that look for the Find text in a row or range of a
 * sheet, given by name or alias, and count the matching cells against FindNum.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam
{
    using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;
    using System;

    public abstract class AbstracExcelParamOfParaTitleFind : AbstractFindParseParam
    {
        /// <summary>
        /// Sets FindNum to 1, so a parameter that never assigns it needs just one matching cell.
        /// </summary>
        public AbstracExcelParamOfParaTitleFind()
        {
            FindNum = 1;
        }
        public string SheetName { get; set; }
        public int SheetNameAlias { get; set; }
        /// <summary>
        /// 要查找的行
        /// </summary>
        public string Row { get; set; }
        public string Range { get; set; }
        public string Find { get; set; }
        /// <summary>
        /// 要查找到符合条件的数量
        /// 若FindNum为1，且找到Find属性设置的内容，则返回"true"(bool.TrueString)，并将FindRusult属性置成false
        /// 若FindNum为1，在没有找Find属性设置的内容时，则返回"false"(bool.FalseString)，并将FindRusult属性置成true
        /// 若FindNum>1，且找到Find属性设置的内容的单元格数量达到等于FindNum，则返回"true"(bool.TrueString)，并将FindRusult属性置成false
        /// 若FindNum>1，且找到Find属性设置的内容的单元格数量没有达到FindNum，则返回"false"(bool.FalseString)，并将FindRusult属性置成true
        /// 注：FindRusult为示例文件中参选式垂直对齐方式里面没有找到Text的时候，设置单元格的背景色
        /// </summary>
        public int FindNum { get; set; }
        public string FindResult { get; set; }
    }
}
