/*
 * Abstract base for sheet tab find parameters covering worksheets or chart sheets, keyed by sheet
 * name, alias and SheetNum.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam
{
    using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

  public abstract class AbstractExcelParseParamOfWorkOrChartSheetTab : AbstractFindParseParam
    {
        public string SheetName { get; set; }
        public int SheetNameAlias { get; set; }
        public int SheetNum { get; set; }
    }
}
