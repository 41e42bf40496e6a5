/*
 * Turns one XML scoring element into the find parameters for an Excel border check: the factory
 * picks the parser by ParseType, then sheet, row, range and the edge to check are copied from
 * attributes before the expected answer is attached.
 */
using System;
using System.Xml;
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Excel
{
    /// <summary>
    /// The cells whose border is checked and which edge.
    /// </summary>
    public class ParseScoringOfExcelBorder : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var param = ExcelParseTypeFactory.GetParserOfExcelBorderByType(this.ParseType);
            param.SheetName = xe.GetAttribute(XmlScoringResource.SheetName);
            param.SheetNameAlias = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SheetNameAlias));
            param.Row = xe.GetAttribute(XmlScoringResource.Row);
            param.Range = xe.GetAttribute(XmlScoringResource.Range);
            // TryParse ignores case and never throws; a missing or unknown edge name leaves
            // borderType at the enum's default value.
            Enum.TryParse(xe.GetAttribute(XmlScoringResource.BorderType), true, out BorderEnu borderType);
            param.BorderType = borderType;
            param.OpvbKey = this.SetStdAnswer(xe);
            return param;
        }
    }
}
