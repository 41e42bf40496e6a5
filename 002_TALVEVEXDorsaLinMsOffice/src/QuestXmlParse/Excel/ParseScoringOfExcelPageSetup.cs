/*
 * Builds the find parameters for an Excel page setup check: the factory returns the parser for
 * ParseType, and only the sheet, by name and by a numeric SheetNameAlias, plus the expected answer
 * are read from the element.
 */
using System.Xml;
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Excel
{
    /// <summary>
    /// The sheet whose page setup is checked.
    /// </summary>
    public class ParseScoringOfExcelPageSetup : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var param = ExcelParseTypeFactory.GetParserOfPageSetup(this.ParseType);
            param.SheetName = xe.GetAttribute(XmlScoringResource.SheetName);
            param.SheetNameAlias = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SheetNameAlias));
            param.OpvbKey = this.SetStdAnswer(xe);
            return param;
        }
    }
}
