/*
 * Sets up the find parameters for locating a cell by its text within a sheet range: the factory
 * gives the parser for ParseType, and the sheet, row, range, search text, FindNum and FindResult
 * are read from the element.
 */
using System.Xml;
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Excel
{
    /// <summary>
    /// A cell found by its text within a range of a sheet.
    /// </summary>
    public class ParseScoringOfExcelParaTitleFind : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var param = ExcelParseTypeFactory.GetParserOfExcelParaTitleFind(this.ParseType);
            param.SheetName = xe.GetAttribute(XmlScoringResource.SheetName);
            param.SheetNameAlias = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SheetNameAlias));
            param.Row = xe.GetAttribute(XmlScoringResource.Row);
            param.Range = xe.GetAttribute(XmlScoringResource.Range);
            param.Find = xe.GetAttribute(XmlScoringResource.Find);
            int findNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.FindNum));
            // A FindNum of zero from SetFindParam is not copied, so the parser keeps whatever
            // FindNum it already holds; for example, 3 is set, while 0 leaves it unchanged.
            if (findNum != 0)
            {
                param.FindNum = findNum;
            }
            param.FindResult = xe.GetAttribute(XmlScoringResource.FindResult);
            param.OpvbKey = this.SetStdAnswer(xe);
            return param;
        }
    }
}
