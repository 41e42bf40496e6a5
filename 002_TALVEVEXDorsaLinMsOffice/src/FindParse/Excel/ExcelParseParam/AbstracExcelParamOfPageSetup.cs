/*
 * Abstract base holding the sheet name and numeric alias that page-setup find parameters use to
 * locate their worksheet.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam
{
    using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

    public abstract class AbstracExcelParamOfPageSetup : AbstractFindParseParam
    {
        public string SheetName { get; set; }
        public int SheetNameAlias { get; set; }
    }
}
