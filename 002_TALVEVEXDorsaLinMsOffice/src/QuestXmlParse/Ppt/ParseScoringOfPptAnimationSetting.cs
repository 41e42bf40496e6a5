/*
 * Turns one scoring-rule XML element into the parameter object used to check animation settings on
 * a slide. The base class supplies ParseType, which picks the concrete parameter class, and
 * SetStdAnswer, which yields the expected answer. This override fills the chosen object from the
 * element's attributes and returns it.
 */
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using System.Xml;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Ppt
{
    public class ParseScoringOfPptAnimationSetting : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            // The concrete class depends on ParseType, so the assignments below go through the
            // abstract type and apply to whichever implementation the factory returns.
            AbstractPptParseParamOfAnimationSetting paramEntity = PptParseTypeFactory.GetParserOfPptAnimationSettingByType(this.ParseType);

            // Slide, text frame and main-sequence positions go through
            // OfficeParseUtils.SetFindParam rather than being stored as raw text.
            paramEntity.SlideNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SlideNum));
            paramEntity.TextFrame = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.TextFrame));
            paramEntity.MainSequenceIndex = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.MainSequenceIndex));
            // Define1 to Define8 are copied as raw attribute strings with no conversion, leaving
            // their meaning to the parameter class that reads them.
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
