/*
 * Builds the chart find parameters for one Word rule element. ParseTypeFactory supplies an object
 * chosen by ParseType, its fields are filled from the element's attributes, and SetStdAnswer
 * supplies the standard answer.
 */
using System.Xml;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Word
{
    public class ParseScoringOfChart : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            AbstractWordParseParamOfChart chart = ParseTypeFactory.GetParserOChartByType(this.ParseType);
            chart.ChartNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.ChartNum));
            chart.SeriesIndex = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SeriesIndex));
            chart.ExtendDefine = xe.GetAttribute(XmlScoringResource.ExtendDefine);
            chart.Find_SeriesPointsFormat = xe.GetAttribute(XmlScoringResource.Find_SeriesPointsFormat);
            // A SetFindParam result of 0 or less becomes 1, so 0 or -2 gives 1 while 3 stays 3.
            // The attribute is parsed twice.
            chart.Find_SeriesPoints=OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Find_SeriesPoints)) <= 0 ? 1 : OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Find_SeriesPoints));
            chart.Define1 = xe.GetAttribute(XmlScoringResource.Define1);

            chart.OpvbKey = this.SetStdAnswer(xe);
            return chart;
        }
    }
}
