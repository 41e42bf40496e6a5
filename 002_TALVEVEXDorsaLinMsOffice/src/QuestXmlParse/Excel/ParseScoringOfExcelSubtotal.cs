/*
 * Turns a subtotal scoring rule's XML element into a find parameter: the factory picks the
 * parameter object by the rule's ParseType, the sheet name is copied as raw text, the alias
 * becomes an int through OfficeParseUtils.SetFindParam, and the standard answer is set last.
 */
using System.Xml;
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Excel
{
    /// <summary>
    /// The sheet whose subtotals are checked.
    /// </summary>
    public class ParseScoringOfExcelSubtotal : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var param = ExcelParseTypeFactory.GetParserOfSubtotalByType(this.ParseType);
            param.SheetName = xe.GetAttribute(XmlScoringResource.SheetName);
            param.SheetNameAlias = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SheetNameAlias));
            param.OpvbKey = this.SetStdAnswer(xe);
            return param;
        }
    }
}
