/*
 * Turns a workbook-level rule's XML element into a find parameter chosen by ParseType.
 */
using System.Xml;
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Excel
{
    /// <summary>
    /// Workbook-level checks; Find names a sheet.
    /// </summary>
    public class ParseScoringOfExcelWorkbook : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var param = ExcelParseTypeFactory.GetParserOfWorkbookByType(this.ParseType);
            // Find is copied as raw text; only the alias is converted to an int.
            param.Find = xe.GetAttribute(XmlScoringResource.Find);
            param.SheetNameAlias = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SheetNameAlias));
            param.OpvbKey = this.SetStdAnswer(xe);
            return param;
        }
    }
}
