/*
 * Builds the parameter object for selecting table rows and columns in Word from one scoring-rule
 * XML element. ParseType chooses the concrete class. Row, column and table number are converted,
 * with the table number forced to at least 1, and the column list and expected answer are added.
 */
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using System.Xml;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Word
{
    public class ParseScoringOfTableSelectRowCol : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            AbstractWordParseParamOfTableSelectRowCol paramEntity = ParseTypeFactory.GetParserOfTableSelectRowColByType(this.ParseType);

            paramEntity.Row = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Row));
            paramEntity.Col = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Col));
            // SetFindParam is called twice on the same attribute. If its value is below 1, TableNo
            // becomes 1. For example, 0 or -2 gives 1, while 3 stays 3.
            paramEntity.TableNo = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.TableNo)) < 1 ? 1 : OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.TableNo));
            // ColsToBeCompared stays a raw string. Its format is left to the parameter class.
            paramEntity.ColsToBeCompared = xe.GetAttribute(XmlScoringResource.ColsToBeCompared);
            paramEntity.OpvbKey = this.SetStdAnswer(xe);

            return paramEntity;
        }
    }
}
