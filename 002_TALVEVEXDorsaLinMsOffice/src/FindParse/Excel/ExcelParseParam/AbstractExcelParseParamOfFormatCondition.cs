/*
 * Abstract base for conditional formatting find parameters: the sheet by name or alias, a row or
 * range, the zero-based index of the condition to read, and a border edge.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam
{
    using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

    public abstract class AbstractExcelParseParamOfFormatCondition : AbstractFindParseParam
    {
        public string SheetName { get; set; }
        public int SheetNameAlias { get; set; }
        public string Row { get; set; }
        public string Range { get; set; }
        /// <summary>
        /// Find_FormatConditionsIndex为从0开始的数，如果要比较第一个项的话，就设置为0
        /// </summary>
        public int Find_FormatConditionsIndex { get; set; }
        /// <summary>
        /// 边框的边：上方、下方、左边、右边、对角线向上、对角线向下
        /// </summary>
        public BorderEnu BorderType { get; set; }
    }
}
