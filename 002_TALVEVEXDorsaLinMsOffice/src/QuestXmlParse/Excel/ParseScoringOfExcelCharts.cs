/*
 * Fills the find parameters for an Excel chart check from one XML element: the factory chooses the
 * parser by ParseType, the chart, series, point and sort positions become numbers through
 * SetFindParam, and names, formats and Define1 stay as raw attribute text.
 */
using System.Xml;
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Excel
{
    /// <summary>
    /// A chart on a sheet and one of its series and points.
    /// </summary>
    public class ParseScoringOfExcelCharts : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var param = ExcelParseTypeFactory.GetParserOfExcelChartsTabByType(this.ParseType);
            // A missing attribute reads as an empty string, because GetAttribute never returns
            // null.
            param.SheetName = xe.GetAttribute(XmlScoringResource.SheetName);
            param.SheetNameAlias = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SheetNameAlias));
            param.FndChartIndex = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.FndChartIndex));
            param.Find_SeriesIndex = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Find_SeriesIndex));
            param.Find_SeriesPoints = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Find_SeriesPoints));
            param.Find_SeriesPointsFormat = xe.GetAttribute(XmlScoringResource.Find_SeriesPointsFormat);
            param.SeriesName = xe.GetAttribute(XmlScoringResource.SeriesName);
            param.SortIndexNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SortIndexNum));
            param.Define1 = xe.GetAttribute(XmlScoringResource.Define1);
            // The expected answer is attached last, after every find field is set.
            param.OpvbKey = this.SetStdAnswer(xe);
            return param;
        }
    }
}
