/*
 * Declares ExcelPivoTableEnu with NotSupport = 0 and later values numbered by declaration order,
 * except the last, which is set explicitly.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum ExcelPivoTableEnu
    {
        NotSupport = 0,
        HasPivotTable,
        PivoTableRow,
        PivoTableCol,
        PivoTableData,
        PivoTablePage,
        LabelRange,
        DataRange,
        DataItems,
        PivotFiltersDataField,
        PivotFiltersValue,
        PivotSortOrder,
        PivotSortField,
        IsExistRowField,
        IsExistColField,
        IsExistDataField,
        DataFieldFunction,
        PivotTableStyle,
        DataRangeAlignment,
        LabelRangeAlignment,
        DataRangeNumberFormat,
        ShowDrillIndicators,
        IsExistPivotOfRange,
        GetPivotCellValueLst,
        GetPivotCellTextLst,
        PivotRange,
        PivotCustomAttr,
        PivotStyleAttr,
        /// <summary>
        /// Set to 4, the number PivoTableData gets implicitly (HasPivotTable 1, Row 2, Col 3, Data
        /// 4), so the two compare equal and one switch cannot case both.
        /// </summary>
        PivoTableDataSource = 4,

    }
}
