/*
 * Declares PptChartEnum, chart values numbered from NotSupport = 0 in declaration order.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum PptChartEnum
    {
        NotSupport = 0,
        HasChart,
        ChartCount,
        IsSeriesXValuesContainText,
        ChartAnimationEffect,
        TextLevelEffect,
        /// <summary>
        /// ChartType is 6 here (HasChart 1 through TextLevelEffect 5) but 1 in ExcelChartsEnu.
        /// Names shared by the two chart enums carry their own numbers, as with HasChart, which is
        /// 1 here and 7 there.
        /// </summary>
        ChartType,
        SeriesChartType,
        ChartStyle,
        HasDataTable,
        HasLegend,
        HasTitle,
        ChartTitle,
        ChartTitleOverlay,
        HasPivotFields,
        HeightPercent,
        GapDepth,
        SeriesValue,
        SeriesXValues,
        MarkerStyle,
        MarkerSize,
        MarkerBackgroundColor,
        ChartShapeText,
        ChartShapeAttr,
        ChartAreaLineColor,
        ChartGridlines,
        ChartAxis,
        ChartAxisTitles,
        ChartAxisTickMarkSpacing,
        ChartDataLabelValue,
        ChartSeriesPointsDataLabelStyle,
        ChartSeriesName,
        ChartLegendPosition,
        /// <summary>
        ///动画效果选项：动画序列
        /// </summary>
        ChartAnimationEffectOptions_Sequence,
        /// <summary>
        /// 最小刻度
        /// </summary>
        ChartAxisMinScale,
        /// <summary>
        /// 最大刻度
        /// </summary>
        ChartAxisMaxScale,
        /// <summary>
        /// 大刻度
        /// </summary>
        ChartAxisMajorUnit,
        /// <summary>
        /// 大值刻度线
        /// </summary>
        ChartAxisHasMajorGridlines,
        ChartBackWall,
        FormatAxis,
        FormatDataSeries,

        /// <summary>
        /// The trailing comma after ChartPlotProps is legal C#, so a new last member can be added
        /// without touching this line.
        /// </summary>
        ChartPlotProps,
    }
}
