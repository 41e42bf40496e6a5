/*
 * Builds the parameter object for a picture-in-shape check on a slide from one scoring-rule XML
 * element. ParseType chooses the concrete class through the factory. Slide and picture-frame
 * positions are converted, the Define attributes are copied, and the expected answer from
 * SetStdAnswer is attached before the object is returned.
 */
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using System.Xml;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Ppt
{
    public class ParseScoringOfPptShapePicExist : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            // The concrete class depends on ParseType. The abstract type exposes everything this
            // method sets.
            AbstractPptParseParamOfShapePicExist paramEntity = PptParseTypeFactory.GetParserOfPptShapePicExistByType(this.ParseType);

            paramEntity.SlideNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SlideNum));
            // PicFrame is converted like SlideNum. This rule has no Find attribute.
            paramEntity.PicFrame = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.PicFrame));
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
