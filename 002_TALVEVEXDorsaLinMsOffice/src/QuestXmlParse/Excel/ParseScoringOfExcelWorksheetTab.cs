/*
 * Turns a worksheet tab rule's XML element into a find parameter chosen by ParseType. The sheet
 * name is read as text, the alias and sheet position as ints through
 * OfficeParseUtils.SetFindParam, and the standard answer is set last.
 */
using System.Xml;
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Excel
{
    /// <summary>
    /// A worksheet tab by name, alias or position.
    /// </summary>
    public class ParseScoringOfExcelWorksheetTab : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            // Only this factory call differs from the worksheet-or-chart-sheet variant; the
            // attributes read are the same.
            var param = ExcelParseTypeFactory.GetParserOfExcelWorkSheetTabByType(this.ParseType);
            param.SheetName = xe.GetAttribute(XmlScoringResource.SheetName);
            param.SheetNameAlias = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SheetNameAlias));
            param.SheetNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SheetNum));
            param.OpvbKey = this.SetStdAnswer(xe);
            return param;
        }
    }
}
