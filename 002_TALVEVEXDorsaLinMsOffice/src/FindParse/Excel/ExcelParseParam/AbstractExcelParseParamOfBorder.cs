/*
 * Abstract base for cell border find parameters: the sheet by name or alias, the row or range to
 * inspect, and BorderType for the border edge that is compared.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam
{
    using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

    public abstract class AbstractExcelParseParamOfBorder : AbstractFindParseParam
    {
        public string SheetName { get; set; }
        public int SheetNameAlias { get; set; }
        public string Row { get; set; }
        public string Range { get; set; }
        /// <summary>
        /// 边框的边：上方、下方、左边、右边、对角线向上、对角线向下
        /// </summary>
        public BorderEnu BorderType{get;set;}
    }
}
