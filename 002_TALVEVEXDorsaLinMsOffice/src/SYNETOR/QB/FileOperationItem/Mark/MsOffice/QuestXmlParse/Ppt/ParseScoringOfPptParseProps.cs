/*
 * Builds the find parameters for a PowerPoint scoring rule from one XML element. It picks a parser
 * object by ParseType and passes slide, section, shape and count through
 * OfficeParseUtils.SetFindParam. It copies Find and Define1 to Define8 as raw strings and takes
 * OpvbKey from SetStdAnswer.
 */
using TALVEVEX.DorsaLin.MsOffice;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using System.Xml;

namespace SYNETOR.QB.FileOperationItem.Mark.MsOffice.QuestXmlParse.Ppt
{
    public class ParseScoringOfPptParseProps : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            // The concrete parser type depends on this.ParseType, which is inherited from the base
            // rule.
            var fp = PptParseTypeFactory.GetParserOfParsePropsByType(this.ParseType);

            fp.SlideNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SlideNum));//设置查询条件
            fp.SectionNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SectionNum));
            // XmlElement.GetAttribute returns an empty string for a missing attribute, so absent
            // Find or Define values arrive as empty strings, not null.
            fp.Find = xe.GetAttribute(XmlScoringResource.Find);
            fp.ShapeNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.ShapeNum));
            fp.Count = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Count));
            fp.Define1 = xe.GetAttribute(XmlScoringResource.Define1);
            fp.Define2 = xe.GetAttribute(XmlScoringResource.Define2);
            fp.Define3 = xe.GetAttribute(XmlScoringResource.Define3);
            fp.Define4 = xe.GetAttribute(XmlScoringResource.Define4);
            fp.Define5 = xe.GetAttribute(XmlScoringResource.Define5);
            fp.Define6 = xe.GetAttribute(XmlScoringResource.Define6);
            fp.Define7 = xe.GetAttribute(XmlScoringResource.Define7);
            fp.Define8 = xe.GetAttribute(XmlScoringResource.Define8);
            fp.OpvbKey = this.SetStdAnswer(xe);
            return fp;
        }
    }
}
