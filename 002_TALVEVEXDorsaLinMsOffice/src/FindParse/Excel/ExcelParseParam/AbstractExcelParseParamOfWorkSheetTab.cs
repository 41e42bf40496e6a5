/*
 * Abstract base for worksheet tab find parameters, keyed by sheet name, numeric alias and
 * SheetNum.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam
{
    using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

    public abstract class AbstractExcelParseParamOfWorkSheetTab : AbstractFindParseParam
    {
        public string SheetName { get; set; }
        public int SheetNameAlias { get; set; }
        public int SheetNum { get; set; }
    }
}
