/*
 * Builds the parameter object for a text search on a slide from one scoring-rule XML element.
 * ParseType chooses the concrete class through the factory. Positions are converted, search text
 * and slide list are copied as strings, and SetStdAnswer supplies the expected answer.
 */
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using System.Xml;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Ppt
{
    public class ParseScoringOfPptSlideFind : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            AbstractPptParseParamOfSlideFind paramEntity = PptParseTypeFactory.GetParserOfPptSlideFindByType(this.ParseType);

            paramEntity.SlideNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SlideNum));
            paramEntity.TextFrame = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.TextFrame));
            // The search text comes from the TextCharactor attribute, not from Find as in the
            // other rules, so an element carrying Find leaves this field holding whatever
            // TextCharactor gives.
            paramEntity.Find = xe.GetAttribute(XmlScoringResource.TextCharactor);
            paramEntity.Define1 = xe.GetAttribute(XmlScoringResource.Define1);
            paramEntity.Define2 = xe.GetAttribute(XmlScoringResource.Define2);
            paramEntity.Define3 = xe.GetAttribute(XmlScoringResource.Define3);
            paramEntity.Define4 = xe.GetAttribute(XmlScoringResource.Define4);
            paramEntity.Define5 = xe.GetAttribute(XmlScoringResource.Define5);
            paramEntity.Define6 = xe.GetAttribute(XmlScoringResource.Define6);
            paramEntity.Define7 = xe.GetAttribute(XmlScoringResource.Define7);
            paramEntity.Define8 = xe.GetAttribute(XmlScoringResource.Define8);
            // SlideNums is filled from the FindNum attribute as a raw string. It is not converted
            // like SlideNum.
            paramEntity.SlideNums = xe.GetAttribute(XmlScoringResource.FindNum);
            paramEntity.OpvbKey = this.SetStdAnswer(xe);

            return paramEntity;
        }
    }
}
