/*
 * Declares WordChartEnu with 25 members, NotSupport at 0 and ChartCustomProperties at 24.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum WordChartEnu
    {
        /// <summary>
        /// NotSupport, at 0, is the default of an unset value.
        /// </summary>
        NotSupport = 0,
        ChartType,
        ChartStyle,
        ChartBgFillType,
        ChartTitleCaption,
        HasTitle,
        HasLegend,
        /// <summary>
        /// HasLegend and GetHasLegend are separate members, with values 6 and 7.
        /// </summary>
        GetHasLegend,
        ChartGridlines,
        ChartTitleIncludeInLayout,
        ChartPrimaryAxisMaxScale,
        ChartPrimaryAxisUnit,
        AxisCustomAttr,
        SeriesValues,
        GapWidth,
        SeriesXValues,
        ChartSeriesTilte,
        MarkerStyle,
        HasChartTypeContent,
        SecondaryPlotCount,
        DataLabel,
        SeriesPointsDataLabelStyle,
        SeriesPointsDataLabelValue,
        ChartFormat,
        ChartCustomProperties
    }
}
