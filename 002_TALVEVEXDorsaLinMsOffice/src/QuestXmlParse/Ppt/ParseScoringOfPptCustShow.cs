/*
 * Builds the parameter object for a custom slide show check from one scoring-rule XML element.
 * ParseType picks the concrete class through the factory. The show's name, the expected answer and
 * the Define attributes are copied onto it, and the object is returned.
 */
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using System.Xml;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Ppt
{
    public class ParseScoringOfPptCustShow : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            AbstractPptParseParamOfCustShow paramEntity = PptParseTypeFactory.GetParserOfPptCustShowByType(this.ParseType);

            // The show is located by name, not by a slide position, so no attribute here goes
            // through SetFindParam.
            paramEntity.CustShowName = xe.GetAttribute(XmlScoringResource.CustShowName);
            // Each assignment reads its own attribute, so setting OpvbKey before the Define fields
            // does not change the result.
            paramEntity.OpvbKey = this.SetStdAnswer(xe);
            paramEntity.Define1 = xe.GetAttribute(XmlScoringResource.Define1);
            paramEntity.Define2 = xe.GetAttribute(XmlScoringResource.Define2);
            paramEntity.Define3 = xe.GetAttribute(XmlScoringResource.Define3);
            paramEntity.Define4 = xe.GetAttribute(XmlScoringResource.Define4);
            paramEntity.Define5 = xe.GetAttribute(XmlScoringResource.Define5);
            paramEntity.Define6 = xe.GetAttribute(XmlScoringResource.Define6);
            paramEntity.Define7 = xe.GetAttribute(XmlScoringResource.Define7);
            paramEntity.Define8 = xe.GetAttribute(XmlScoringResource.Define8);

            return paramEntity;
        }
    }
}
