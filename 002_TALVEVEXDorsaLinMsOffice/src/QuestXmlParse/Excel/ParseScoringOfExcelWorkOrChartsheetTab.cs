/*
 * Turns a worksheet or chart sheet tab rule's XML element into a find parameter chosen by
 * ParseType. Name, alias and position are all read, the last two as ints through
 * OfficeParseUtils.SetFindParam, and then the standard answer is set.
 */
using System.Xml;
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Excel
{
    /// <summary>
    /// A worksheet or chart sheet tab by name, alias or position.
    /// </summary>
    public class ParseScoringOfExcelWorkOrChartsheetTab : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var param = ExcelParseTypeFactory.GetParserOfExcelWorkOrChartSheetTabByType(this.ParseType);
            // GetAttribute gives an empty string, not null, when the attribute is absent.
            param.SheetName = xe.GetAttribute(XmlScoringResource.SheetName);
            param.SheetNameAlias = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SheetNameAlias));
            param.SheetNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SheetNum));
            param.OpvbKey = this.SetStdAnswer(xe);
            return param;
        }
    }
}
