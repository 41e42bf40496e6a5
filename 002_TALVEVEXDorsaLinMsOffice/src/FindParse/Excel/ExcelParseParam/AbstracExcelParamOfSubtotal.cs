/*
 * Abstract base giving subtotal find parameters the sheet name and numeric alias used to find
 * their worksheet.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam
{
    using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

    public abstract class AbstracExcelParamOfSubtotal : AbstractFindParseParam
    {
        public string SheetName { get; set; }
        public int SheetNameAlias { get; set; }
    }
}
