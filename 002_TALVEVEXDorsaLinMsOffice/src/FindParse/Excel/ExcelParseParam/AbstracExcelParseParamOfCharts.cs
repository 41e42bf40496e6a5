/*
 * Abstract base for chart find parameters: a sheet by name or alias, a chart by FndChartIndex, and
 * within that chart a series, its points and a point format, plus a series name and a sort index.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam
{
    using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

    public abstract class AbstracExcelParseParamOfCharts : AbstractFindParseParam
    {
        public string SheetName { get; set; }
        public int FndChartIndex { get; set; }
        public int Find_SeriesIndex { get; set; }
        public int Find_SeriesPoints { get; set; }
        public string Find_SeriesPointsFormat { get; set; }
        public string SeriesName { get; set; }
        public int SheetNameAlias { get; set; }
        public int SortIndexNum { get; set; }

    }
}
