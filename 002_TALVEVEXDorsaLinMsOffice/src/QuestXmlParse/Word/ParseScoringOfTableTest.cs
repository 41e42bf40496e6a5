/*
 * Builds the parameter object for a Word table test from one scoring-rule XML element. ParseType
 * selects the concrete class through the factory. Row, column and a table number clamped to at
 * least 1 are converted, and the column list and expected answer are set.
 */
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using System.Xml;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Word
{
    public class ParseScoringOfTableTest : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            AbstractWordParseParamOfTableTest paramEntity = ParseTypeFactory.GetParserOfTableTestByType(this.ParseType);

            paramEntity.Row = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Row));
            paramEntity.Col = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Col));
            paramEntity.ColsToBeCompared = xe.GetAttribute(XmlScoringResource.ColsToBeCompared);
            // A table number below 1 becomes 1. For example, 0 yields 1 and 2 yields 2, so the
            // first table is used when the value is too small.
            paramEntity.TableNo = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.TableNo)) < 1 ? 1 : OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.TableNo));
            paramEntity.OpvbKey = this.SetStdAnswer(xe);

            return paramEntity;
        }
    }
}
