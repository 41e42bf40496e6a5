/*
 * Builds the parameter object for a Word shape check from one scoring-rule XML element. ParseType
 * selects the concrete class through ParseTypeFactory. The shape number, search text, expected
 * answer and three Define attributes are set on it.
 */
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using System.Xml;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Word
{
    public class ParseScoringOfShape : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            // The Word factory is used here, not the PowerPoint one, even though the flow matches
            // the slide rules.
            AbstractWordParseParamOfShape paramEntity =
                ParseTypeFactory.GetParserOfShapeByType(this.ParseType);

            paramEntity.ShapeNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.ShapeNum));
            paramEntity.Find = xe.GetAttribute(XmlScoringResource.Find);
            paramEntity.OpvbKey = this.SetStdAnswer(xe);
            // Only Define1 to Define3 are read, so Define4 and higher on the element are ignored.
            paramEntity.Define1 = xe.GetAttribute(XmlScoringResource.Define1);
            paramEntity.Define2 = xe.GetAttribute(XmlScoringResource.Define2);
            paramEntity.Define3 = xe.GetAttribute(XmlScoringResource.Define3);

            return paramEntity;
        }
    }
}
