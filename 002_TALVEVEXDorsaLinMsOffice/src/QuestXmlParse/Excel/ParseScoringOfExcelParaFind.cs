/*
 * Reads the widest set of find fields for an Excel cell check from one XML element: the factory
 * picks the parser by ParseType, then sheet, row, range, search terms, expected find result, sheet
 * index, format string, border edge and Define1 are copied before the expected answer.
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
    /// Cells of one sheet: the cell or range and what to look for there.
    /// </summary>
    public class ParseScoringOfExcelParaFind : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var param = ExcelParseTypeFactory.GetParserOfExcelParaFindByType(this.ParseType);
            param.SheetName = xe.GetAttribute(XmlScoringResource.SheetName);
            param.SheetNameAlias = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SheetNameAlias));
            param.Row = xe.GetAttribute(XmlScoringResource.Row);
            param.Range = xe.GetAttribute(XmlScoringResource.Range);
            param.FindParams = xe.GetAttribute(XmlScoringResource.FindParams);
            param.FindResult = xe.GetAttribute(XmlScoringResource.FindResult);
            param.FindContent = xe.GetAttribute(XmlScoringResource.FindContent);
            // SheetIndex and SheetNameAlias go through SetFindParam to become numbers, while every
            // other field keeps the raw attribute text, which is empty when the attribute is
            // absent.
            param.SheetIndex = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SheetIndex));
            param.FormatString = xe.GetAttribute(XmlScoringResource.FormatString);
            // Case is ignored; an empty or unknown edge name leaves the enum's default value.
            Enum.TryParse(xe.GetAttribute(XmlScoringResource.BorderType), true, out BorderEnu borderType);
            param.BorderType = borderType;
            param.Define1 = xe.GetAttribute(XmlScoringResource.Define1);
            param.OpvbKey = this.SetStdAnswer(xe);
            return param;
        }
    }
}
