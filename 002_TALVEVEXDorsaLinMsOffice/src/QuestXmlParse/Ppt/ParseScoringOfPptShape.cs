/*
 * Builds the parameter object for a shape check on a slide from one scoring-rule XML element.
 * ParseType from the base class selects the concrete class through the factory. Slide number,
 * shape number and count are converted with SetFindParam, the other attributes are copied as text,
 * and SetStdAnswer adds the expected answer.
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
    public class ParseScoringOfPptShape : ParseScoringRuleBase
    {
        private ILogger log = LoggerClient.GetLogger("ParseScoringOfPptShape");

        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            // Only members of the abstract shape parameter type are set, so this code serves every
            // implementation the factory can return.
            AbstractPptParseParamOfShape paramEntity = PptParseTypeFactory.GetParserOfPptShapeByType(this.ParseType);

            paramEntity.SlideNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SlideNum));
            // ShapeNum and Count go through the same SetFindParam conversion as SlideNum.
            paramEntity.ShapeNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.ShapeNum));
            paramEntity.Count = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Count));
            // Find and the eight Define fields are kept as raw attribute strings.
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
