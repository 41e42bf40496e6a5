/*
 * Builds the parameter object for a slide body check from one scoring-rule XML element. ParseType
 * from the base class selects the concrete parameter class. The element's attributes fill it,
 * SetStdAnswer adds the expected answer, and the object is returned.
 */
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using System.Xml;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Ppt
{
    public class ParseScoringOfPptBody : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            // The factory decides the concrete class from ParseType, so this method works for any
            // implementation behind the abstract type.
            AbstractPptParseParamOfBody paramEntity = PptParseTypeFactory.GetParserOfPptBodyByType(this.ParseType);

            // Slide and section numbers are converted with OfficeParseUtils.SetFindParam. Find and
            // the Define fields stay as raw strings.
            paramEntity.SlideNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SlideNum));
            paramEntity.SectionNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SectionNum));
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
