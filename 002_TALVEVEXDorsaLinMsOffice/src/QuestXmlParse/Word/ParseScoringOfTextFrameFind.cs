/*
 * Builds the parameter object for a text-frame search in Word from one scoring-rule XML element.
 * ParseType selects the concrete class through the factory. Find_TextFrameNum is set only when its
 * attribute has visible text, the other numeric attributes are converted with SetFindParam, and
 * strings plus the expected answer are copied.
 */
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using System.Xml;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Word
{
    public class ParseScoringOfTextFrameFind : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            AbstractWordParseParamOfTextFrameFind paramEntity = ParseTypeFactory.GetParserOfTextFrameFindByType(this.ParseType);

            // XmlElement.GetAttribute returns an empty string for a missing attribute. This check
            // skips both missing and whitespace-only values, leaving Find_TextFrameNum as the
            // factory created it.
            if (!string.IsNullOrWhiteSpace(xe.GetAttribute(XmlScoringResource.Find_TextFrameNum)))
            {
                paramEntity.Find_TextFrameNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Find_TextFrameNum));
            }

            paramEntity.Find = xe.GetAttribute(XmlScoringResource.Find);
            // Count, Para and DropCapNum are converted unconditionally, unlike Find_TextFrameNum
            // above.
            paramEntity.Count = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Count));
            paramEntity.OpvbKey = this.SetStdAnswer(xe);
            paramEntity.Para = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Para));
            paramEntity.DropCapNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.DropCapNum));
            // RelativeObj and Define1 to Define3 stay as raw strings. Define4 and higher are not
            // read.
            paramEntity.RelativeObj = xe.GetAttribute(XmlScoringResource.RelativeObj);
            paramEntity.Define1 = xe.GetAttribute(XmlScoringResource.Define1);
            paramEntity.Define2 = xe.GetAttribute(XmlScoringResource.Define2);
            paramEntity.Define3 = xe.GetAttribute(XmlScoringResource.Define3);

            return paramEntity;
        }
    }
}
