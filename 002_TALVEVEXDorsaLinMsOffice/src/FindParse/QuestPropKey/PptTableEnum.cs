/*
 * Declares PptTableEnum, whose members are numbered upward from 1 in written order after
 * NotSupport at 0.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum PptTableEnum
    {
        /// <summary>
        /// NotSupport is 0, so it is also the default value of any unassigned field of this type.
        /// </summary>
        NotSupport = 0,
        /// <summary>
        /// Inserting or reordering members shifts the numbers of all those that follow, which
        /// matters wherever values are stored as integers.
        /// </summary>
        HasTable,
        TableHeight,
        TableWidth,
        Cell,
        Cell_LineStyleVisible,
        Cell_LineProps,
        IsSameOfCellStyle_Bevel,
        TableCellBevelBottomStyle,
        TableCellBevelTopStyle,
        IsExistsLinkedOleExcelTable,
        IsExistsLinkedOleObject,
        GetPptOleObjectSildeSize,
        IsExistsPptOleObjectPics,
        PptOleObjectBgFillType,
        PptOleObjectBgFillForeColor,
        PptOleObjectShapeProps,
        GetLinkedOLEObjectName,
        TableCellHorizontalAlign,
        TableCellVerticalAlign,
        TableStyle,
        TableStyleOptions_BandedRows,
        TableStyleOptions_BandedColumns,
        TableStyleOptions_HeaderRow,
        CellSize,
        RowHeight,
        TableBackgroundFillType,
        TblColumnWidth,
        CellFontProps,
        Cell_Props,
        MergeCells
    }
}
