/*
 * Turns a table scoring rule's XML element into a find parameter chosen by the rule's ParseType,
 * filled with the sheet name, its alias, the table index and the standard answer.
 */
using System.Xml;
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Excel
{
    /// <summary>
    /// A table (list object) on a sheet.
    /// </summary>
    public class ParseScoringOfExcelTable : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var param = ExcelParseTypeFactory.GetParserOfTableByType(this.ParseType);
            param.SheetName = xe.GetAttribute(XmlScoringResource.SheetName);
            param.SheetNameAlias = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SheetNameAlias));
            // FndTableIndex, like the alias, holds the int that OfficeParseUtils.SetFindParam
            // returns for the attribute text.
            param.FndTableIndex = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.FndTableIndex));
            param.OpvbKey = this.SetStdAnswer(xe);
            return param;
        }
    }
}
