/*
 * Fills paragraph-format find parameters from one Word rule element onto the object that
 * ParseTypeFactory picks by ParseType, then attaches the standard answer.
 */
using System;
using System.Linq;
using System.Xml;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using SYNETOR.QB.FileOperationItem.Mark;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Word
{
    public class ParseScoringOfFormatParaGraph : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var paragraph = ParseTypeFactory.GetParserOfFormatParaGraphByType(this.ParseType);
            // Unlike in the ParaFind parser, these numbers are written even when SetFindParam
            // yields 0, which replaces any value the factory set.
            paragraph.Para = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Para));
            paragraph.Count = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Count));
            paragraph.DropCapNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.DropCapNum));
            paragraph.FindWordString = xe.GetAttribute(XmlScoringResource.FindWordString);

            paragraph.OpvbKey = this.SetStdAnswer(xe);
            return paragraph;
        }
    }
}
