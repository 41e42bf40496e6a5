/*
 * Maps one XML scoring element to the find parameters for an Excel conditional format check: the
 * parser comes from the factory by ParseType, and the sheet, row, range, the position of the
 * conditional format and a border edge are read from attributes before the expected answer is set.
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
    /// The cells and which of their conditional formats is checked.
    /// </summary>
    public class ParseScoringOfExcelFormatCondition : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var param = ExcelParseTypeFactory.GetParserOfExcelFormatConditionByType(this.ParseType);
            param.SheetName = xe.GetAttribute(XmlScoringResource.SheetName);
            param.SheetNameAlias = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SheetNameAlias));
            param.Row = xe.GetAttribute(XmlScoringResource.Row);
            param.Range = xe.GetAttribute(XmlScoringResource.Range);
            param.Find_FormatConditionsIndex = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Find_FormatConditionsIndex));
            // Parsing ignores case and never throws; an empty or unknown BorderType attribute
            // leaves the enum's default value.
            Enum.TryParse(xe.GetAttribute(XmlScoringResource.BorderType), true, out BorderEnu borderType);
            param.BorderType = borderType;
            param.OpvbKey = this.SetStdAnswer(xe);
            return param;
        }
    }
}
