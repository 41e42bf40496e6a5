/*
 * Declares ExcelChartsEnu, chart values numbered by declaration order after NotSupport = 0, which
 * is also the enum's default. Inserting a member before the end shifts the number of every member
 * after it.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum ExcelChartsEnu
    {
        NotSupport = 0,
        ChartType,
        SeriesChartType,
        SeriesValue,
        SeriesFormula,
        SeriesXValues,
        /// <summary>
        /// ChartRange_1 is 6 (ChartType 1 through SeriesXValues 5), while ChartRange further down
        /// is 31; the two are unrelated members.
        /// </summary>
        ChartRange_1,
        HasChart,
        HasChartTitle,
        GetChartTitle,
        ChartLocked,
        GetChartName,
        GetChartTitleFormula,
        GetChartTitleFormat,
        GapWidth,
        GetPrimarySecondaryAxisOfSeries,
        GetPrimarySecondaryAxis,
        GetMinimumScale,
        GetMaximumScale,
        /// <summary>
        /// GerMajorTickMark is spelled as declared; renaming it changes the text that Enum.ToString
        /// produces and Enum.Parse accepts.
        /// </summary>
        GerMajorTickMark,
        GetMajorUnit,
        GetMinorUnit,
        FormatAxis,
        GetAxesLine,
        GetNumberFormat,
        GetCrossesAt,
        GetGridlines,
        AxisTitle,
        AxisTitleFontColor,
        AxisTitleOrientation,
        IsExistAxes,
        ChartRange,
        IsExistChartOfRange,
        GetHasLegend,
        GetHasLegendBorderLine,
        LegendAttr,
        GetPlotBy,
        SeriesName,
        SeriesAllName,
        SeriesLine,
        FormatDataSeries,
        GetChartStyle,
        GetChartColor,
        GetTitleOverlay,
        GetHasDataLabel,
        SeriesPointsHasDataLabel,
        SeriesPointsDataLabelStyle,
        SeriesPointsDataLabelValue,
        SeriesInteriorSolidThemeColor,
        Trendlines,
        Trendlines_DisplayRSquared,
        Trendlines_DisplayEquation,
        GetChartDataRange,
        MarkerStyle,
        MarkerSize,
        MarkerBackgroundColor,
        ChartFillForeColor,
        ChartFill,
        ChartFormat,
        ChartCustomProperties,
        /// <summary>
        /// 是否存在数据表
        /// </summary>
        GetHasDataTable,
        /// <summary>
        /// 数据表属性
        /// </summary>
        GetDataTableShowType,
        ChartShapes,
        /// <summary>
        /// The field-button members run to the end of the enum, so new values added after
        /// ShowValueFieldButtons keep all earlier numbers.
        /// </summary>
        ShowAllFieldButtons,
        ShowReportFilterFieldButtons,
        ShowLegendFieldButtons,
        ShowAxisFieldButtons,
        ShowValueFieldButtons
    }
}
