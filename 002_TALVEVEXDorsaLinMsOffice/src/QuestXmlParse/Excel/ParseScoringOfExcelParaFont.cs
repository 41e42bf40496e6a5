/*
 * Copies the sheet, row and column text and a numeric SortIndexNum from one XML element into the
 * parser the factory returns for ParseType, then attaches the expected answer.
 */
using System.Xml;
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Excel
{
    /// <summary>
    /// The cells of a sheet whose font, filter or validation settings are checked.
    /// </summary>
    public class ParseScoringOfExcelParaFont : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var param = ExcelParseTypeFactory.GetParserOfParaFontByType(this.ParseType);
            param.SheetName = xe.GetAttribute(XmlScoringResource.SheetName);
            param.SheetNameAlias = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SheetNameAlias));
            param.Row = xe.GetAttribute(XmlScoringResource.Row);
            param.Col = xe.GetAttribute(XmlScoringResource.Col);
            // SortIndexNum is the only numeric field here; Row and Col stay as raw text, which is
            // empty when the attribute is absent.
            param.SortIndexNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SortIndexNum));
            param.OpvbKey = this.SetStdAnswer(xe);
            return param;
        }
    }
}
