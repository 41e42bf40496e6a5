/*
 * Abstract base for cell search parameters: a sheet by name, numeric alias or zero-based index, a
 * cell through Row or Range, and the search keys, expected content and format string.
 * ExcelParseParamOfParaFindXml reads SheetName, SheetNameAlias and Row from it.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam
{
    using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;


    public abstract class AbstractExcelParseParamOfParaFind : AbstractFindParseParam
    {
        /// <summary>
        /// Sheet的名称
        /// </summary>
        public string SheetName { get; set; }
        /// <summary>
        /// SheetNameAlias is the fallback key: the OpenXml reader turns alias 3 into the
        /// relationship id "rId3" when no sheet carries SheetName.
        /// </summary>
        public int SheetNameAlias { get; set; }
        public string Row { get; set; }
        public string Range { get; set; }
        /// <summary>
        /// 要查找的参数
        /// </summary>
        public string FindParams { get; set; }
        /// <summary>
        /// 要查找的结果，形如：FalseCell,FalseRow,FalseColumn,FalseSheetName
        /// </summary>
        public string FindResult { get; set; }
        /// <summary>
        /// 要查找到的单位格中的内容值
        /// 如果setFindResultByFindContent为TrueToSet,则用FindContent的值的长度作为分数的达成值，否则用完全相等作为分数的达成值
        /// </summary>
        public string FindContent { get; set; }
        /// <summary>
        /// 要查找的第几个Sheet，从0开始
        /// </summary>
        public int SheetIndex { get; set; }
        public string FormatString { get; set; }
        /// <summary>
        /// 边框的边：上方、下方、左边、右边、对角线向上、对角线向下
        /// </summary>
        public BorderEnu BorderType {get;set;}


}
}
