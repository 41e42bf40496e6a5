/*
 * Builds the parameter object for a custom slide check, supported only when ParseType is
 * TYPE_Comm. The whole XML element is handed over so the parameter object can read any attribute
 * it needs, and the Define attributes are copied as text.
 */
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Office;
using TALVEVEX.DorsaLin.DorsaLinRule;
using System;
using System.Xml;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Ppt
{
    public class ParseScoringOfPptSlideCustom : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            // This rule has a single implementation, so the object is created directly here rather
            // than through a factory.
            if (this.ParseType == ParseTypeOfOffice.TYPE_Comm)
            {
                // xeFindParams keeps a reference to the element itself. Unlike the other slide
                // rules, OpvbKey is not set here.
                return new PptParseParamOfSlideCustomCom()
                {
                    xeFindParams = xe,

                    Define1 = xe.GetAttribute(XmlScoringResource.Define1),
                    Define2 = xe.GetAttribute(XmlScoringResource.Define2),
                    Define3 = xe.GetAttribute(XmlScoringResource.Define3),
                    Define4 = xe.GetAttribute(XmlScoringResource.Define4),
                    Define5 = xe.GetAttribute(XmlScoringResource.Define5),
                    Define6 = xe.GetAttribute(XmlScoringResource.Define6),
                    Define7 = xe.GetAttribute(XmlScoringResource.Define7),
                    Define8 = xe.GetAttribute(XmlScoringResource.Define8),
                };
            }
            else
            {
                // For any other ParseType, the call throws NotImplementedException.
                throw new NotImplementedException();
            }
        }
    }
}
