/*
 * Builds the parameter object for a chart check on a slide from one scoring-rule XML element.
 * ParseType from the base class chooses the concrete class through the factory. Slide, chart and
 * series positions are converted, the remaining attributes are copied as text, and SetStdAnswer
 * supplies the expected answer before the object is returned.
 */
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.Log;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using System.Xml;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Ppt
{
    public class ParseScoringOfPptChart : ParseScoringRuleBase
    {
        private ILogger log = LoggerClient.GetLogger("ParseScoringOfPptChart");

        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            // The assignments below use only members of the abstract chart parameter type, so they
            // hold for whatever subclass the factory hands back.
            AbstractPptParseParamOfChart paramEntity = PptParseTypeFactory.GetParserOfPptChartByType(this.ParseType);

            paramEntity.SlideNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SlideNum));
            // Chart and series positions pass through SetFindParam, like the slide number, so all
            // three are handled in the same form.
            paramEntity.ChartNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.ChartNum));
            paramEntity.SeriesIndex = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SeriesIndex));
            // Find is copied verbatim from the element.
            paramEntity.Find = xe.GetAttribute(XmlScoringResource.Find);
            paramEntity.Define1 = xe.GetAttribute(XmlScoringResource.Define1);
            paramEntity.Define2 = xe.GetAttribute(XmlScoringResource.Define2);
            paramEntity.Define3 = xe.GetAttribute(XmlScoringResource.Define3);
            paramEntity.Define4 = xe.GetAttribute(XmlScoringResource.Define4);
            paramEntity.Define5 = xe.GetAttribute(XmlScoringResource.Define5);
            paramEntity.Define6 = xe.GetAttribute(XmlScoringResource.Define6);
            paramEntity.Define7 = xe.GetAttribute(XmlScoringResource.Define7);
            paramEntity.Define8 = xe.GetAttribute(XmlScoringResource.Define8);
            paramEntity.OpvbKey = this.SetStdAnswer(xe);

            return paramEntity;
        }
    }
}
