/*
 * Builds the find parameters for an Excel pivot table check from one XML element: the factory
 * picks the parser by ParseType, the table and filter positions become numbers through
 * SetFindParam, and field name, field type, source name, cell, range and search text are kept as
 * raw attribute text.
 */
using System.Xml;
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Excel
{
    /// <summary>
    /// A pivot table on a sheet and the field, source, cell or range to compare.
    /// </summary>
    public class ParseScoringOfExcelPivotTable : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var param = ExcelParseTypeFactory.GetParserOfPivoTableByType(this.ParseType);
            param.SheetName = xe.GetAttribute(XmlScoringResource.SheetName);
            param.SheetNameAlias = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SheetNameAlias));
            // PivotTablesNum and FilterIndexNum are the only numeric fields; every text field is
            // empty, not null, when its attribute is missing.
            param.PivotTablesNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.PivotTablesNum));
            param.ExcelFieldName = xe.GetAttribute(XmlScoringResource.ExcelFieldName);
            param.ExcelFieldType = xe.GetAttribute(XmlScoringResource.ExcelFieldType);
            param.FilterIndexNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.FilterIndexNum));
            param.SourceName = xe.GetAttribute(XmlScoringResource.SourceName);
            param.Cell = xe.GetAttribute(XmlScoringResource.Cell);
            param.Range = xe.GetAttribute(XmlScoringResource.Range);
            param.Find = xe.GetAttribute(XmlScoringResource.Find);
            param.OpvbKey = this.SetStdAnswer(xe);
            return param;
        }
    }
}
