/*
 * Reads no attributes from the rule element. It takes the object that ParseTypeFactory picks by
 * ParseType and sets only its standard answer from SetStdAnswer.
 */
using System.Xml;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using SYNETOR.QB.FileOperationItem.Mark;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Word
{
    public class ParseScoringOfPagFormatSetting : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {

            var r = ParseTypeFactory.GetParserOfFormatSettingByType(this.ParseType);
            r.OpvbKey = this.SetStdAnswer(xe);
            return r;

        }
    }
}
