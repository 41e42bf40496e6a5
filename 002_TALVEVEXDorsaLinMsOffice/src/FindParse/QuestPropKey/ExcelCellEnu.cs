/*
 * Declares three separate enums: ExcelParaFindEnum, ExcelParaTitleFindEnu and ExcelParaFontEnu.
 * Each opens with NotSupport = 0, so an unset field or default(T) reads as NotSupport. Every other
 * member takes its number from declaration order. Inserting a member anywhere but the end
 * therefore renumbers all later ones and changes any value already stored or compared as an
 * integer. Several names repeat across the enums with different numbers, so a value from one enum
 * must not be cast into another.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum ExcelParaFindEnum
    {
        NotSupport = 0,

        /// <summary>
        /// Numbering starts here at 1 and rises by one per member: SheetDynamic 1, NumberFormat 2,
        /// RowHeight 3, ColWidth 4.
        /// </summary>
        SheetDynamic,
        NumberFormat,
        RowHeight,
        ColWidth,
        /// <summary>
        /// 公式值
        /// </summary>
        FormulaRange,
        Formula,
        FindSheetName,
        FindContent,
        AutoFillValue,
        /// <summary>
        /// Alignment lands at 10 here, counting NotSupport 0 through AutoFillValue 9, while
        /// ExcelParaFontEnu.Alignment is 4, so equal names do not mean equal values.
        /// </summary>
        Alignment,
        V_Alignment,
        Orientation,
        NotFont,
        NotFontColor,
        Points,
        Bold,
        ShapeName,
        FindTextOfRangeExists,
        FindTextFormulaOfRangeExists,
        HasFormula,
        ExcelStyleDesc,
        ExcelCellStyle,
        /// <summary>
        /// 表是否存在
        /// </summary>
        IsExistTable,
        /// <summary>
        /// 表地址
        /// </summary>
        TableAddress,
        /// <summary>
        /// 表格式
        /// </summary>
        ExcelTableStyle,
        ExcelTableName,
        ExcelCellFontColor,
        ExcelCellFillColor,
        IsWrapText,
        /// <summary>
        /// 表是否自定义列
        /// </summary>
        IsColAutoFilter,
        /// <summary>
        /// 是否列下拉箭头按钮可见
        /// </summary>
        ShowAutoFilterDropDown,
        /// <summary>
        /// 表结果段落是否显示为带型
        /// </summary>
        ShowTableStyleRowStripes,
        /// <summary>
        /// 表结果列段落是否显示为带型
        /// </summary>
        ShowTableStyleColumnStripes,
        /// <summary>
        /// 是否突出第一列表结构中的格式
        /// </summary>
        ShowTableStyleFirstColumn,
        ShowTableStyleLastColumn,
        /// <summary>
        /// 累加行可见性属性
        /// </summary>
        ShowHeaders,
        ShowTotals,
        BorderSize,
        DisplayBorderSize,
        DisplayBorderColor,
        GetCellValue,
        DisplayFontColor,
        GetSparklineGroupSourceData,
        GetSparklineGroupSourceData_All,
        GetSparklineGroupType,
        GetSparklineGroup_HighpointColor,
        GetSparklineGroupAttr,
        InteriorThemeColor,
        InteriorTintAndShade,
        GetCellTextAndRemoveAllComma,
        MergeCells,
        IsLocked,
        FormulaHidden,
        ExcelProtect,
        GetValueOccurrenceNumber,
        IsShowComment,
        CommentText,
        FreezePanesPosition,
        IsFreezePanes,
        FormulaNames,
        FormulaNamesReferValue,
        IsFormulaNames,
        IsFormulaNameAndRef,
        IsScenariosNames,
        ScenariosValue,
        FormulaNameCount,
        IsBackgroundPic,
        IsFormatConditionsFormula,
        FormatConditionsFormula,
        NumberFormatLst,
        FindNumberFormatLst,
        GetCellValueLst,
        GetCellDynamicValue,
        FindCellValueRange,
        IsCellValueNullRange,
        GetCellTextLst,
        FindCellTextLst,
        FindCellTextRange,
        ExcelCellFontColorLst,
        CellDisplayFormat_ColorLst,
        ExcelCellFillColorLst,
        IsEqualsTwoFillDisplayFormat,
        CellDisplayFormat_FillColorLst,
        CellAlignLst,
        HasFormulaLst,
        FindFormulaLst,
        CellDisplayFormat,
        RowHeight_Compare,
        PivotShowDrillIndicators,
        PivotMergeLabels,
        PivotNullString,
        PivotGrand,
        PivotItemsVisible,
        IsExistMacro,
        MacroCode,
        Hyperlinks,
        IsExistShape,
        ShapeProperties,
        WorkBookConnections,
        RangeConnection,
        WorkBookModel,
        ModelRelationships,
        IsSmartArtOfRange,
        SmartArtAttr,
        SmartArtNodeAttr,
        SlicerCaches,
        /// <summary>
        /// PrintSetting is the last member, so new members appended after it leave every earlier
        /// value unchanged.
        /// </summary>
        PrintSetting
    }
    /// <summary>
    /// Holds three values: NotSupport 0, FindHasTitleFormula 1 and Find_Value 2.
    /// </summary>
    public enum ExcelParaTitleFindEnu
    {
        NotSupport = 0,
        FindHasTitleFormula,
        Find_Value

    }
    public enum ExcelParaFontEnu
    {
        NotSupport = 0,
        FindFormula,
        FindNumberFormat,
        /// <summary>
        /// HasFormula is 3 here, counted from FindFormula 1 and FindNumberFormat 2; the member of
        /// the same name in ExcelParaFindEnum has a different number.
        /// </summary>
        HasFormula,
        Alignment,
        V_Alignment,
        SortFieldKey,
        SortFieldOrder,
        SummaryAttr,
        LabelRange,
        DataRange,
        DataItems,
        AdvancedFiltCriteria,
        AdvancedFiltCriteriaAll,
        IsAdvancedFilt,
        FiltCriteria,
        RangeFiltCriteria,
        IsFiltCriteria,
        CellRowHeightOfRange,
        CellColWidthOfRange,
        CellColWidths,
        FilterDatabaseRange,
        CriteriaRange,
        DataValidationType,
        DataValidationFormula,
        DataValidationShowDropDown,
        DataValidationContent,
        DataValidationDesc,
        /// <summary>
        /// GetCellValueLst also exists in ExcelParaFindEnum; the two are distinct types that
        /// convert to each other only by explicit cast, which maps by number, not by name.
        /// </summary>
        GetCellValueLst
    }
}
