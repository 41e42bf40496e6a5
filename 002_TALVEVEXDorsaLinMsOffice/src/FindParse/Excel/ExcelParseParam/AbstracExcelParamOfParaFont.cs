/*
 * Abstract base for cell font find parameters: a sheet by name or alias, a cell by row and column
 * strings, and a sort index.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam
{
    using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

    public abstract class AbstracExcelParamOfParaFont : AbstractFindParseParam
    {
        public string SheetName { get; set; }
        public int SheetNameAlias { get; set; }
        public string Row { get; set; }
        public string Col { get; set; }
        public int SortIndexNum { get; set; }
    }
}
