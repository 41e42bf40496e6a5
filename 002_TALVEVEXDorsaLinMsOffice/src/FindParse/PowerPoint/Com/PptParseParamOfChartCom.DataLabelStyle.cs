/*
 * Reads one data-label setting from a single point of one chart series and stores it as text in
 * the answer object passed in. A Chinese setting name picks the property: flag settings become
 * "True" or "False", the label position is either put into Chinese wording or returned as the
 * enum's text, and a name that matches no case reads the label's number format. A failing COM call
 * is reported through the answer's error text instead of being thrown.
 */
using System;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
#region MsOffice Reference
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using PPT = Microsoft.Office.Interop.PowerPoint;
using MSO = Microsoft.Office.Core;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using System.Drawing;

#endregion

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com
{
    /// <summary>
    /// 提取要查找操作的参数
    /// 图表
    /// </summary>
    public partial class PptParseParamOfChartCom : PptParseParam.AbstractPptParseParamOfChart
    {
        #region 数据标签样式
        /// <summary>
        /// seriesIndex and seriesPoint go straight to the Office collections, which count from 1;
        /// the result or the error message is written into ksResult rather than returned.
        /// </summary>
        private void GetSeriesPointDataLabelStyle(KsAnswerOfString ksResult, PPT.Chart chart, int seriesIndex,int seriesPoint, string dataLabelName)
        {
            // Each branch walks chart, series, point and data label again, so a bad index or a
            // point whose label cannot be read throws inside this block and lands in the catch
            // below.
            try
            {
                switch (dataLabelName)
                {
                    case "显示范围":
                        {
                            // ShowRange and the other flag cases below give "True" or "False" via
                            // bool.ToString.
                            ksResult.KsAnswerTxt = chart.SeriesCollection(seriesIndex).Points(seriesPoint).DataLabel.ShowRange.ToString();
                        }
                        break;
                    case "系列名称":
                        {
                            ksResult.KsAnswerTxt = chart.SeriesCollection(seriesIndex).Points(seriesPoint).DataLabel.ShowSeriesName.ToString();
                        }
                        break;
                    case "类别名称":
                        {
                            ksResult.KsAnswerTxt = chart.SeriesCollection(seriesIndex).Points(seriesPoint).DataLabel.ShowCategoryName.ToString();

                        }
                        break;
                    case "值":
                        {
                            ksResult.KsAnswerTxt = chart.SeriesCollection(seriesIndex).Points(seriesPoint).DataLabel.ShowValue.ToString();
                        }
                        break;
                    case "百分比":
                        {
                            ksResult.KsAnswerTxt = chart.SeriesCollection(seriesIndex).Points(seriesPoint).DataLabel.ShowPercentage.ToString();
                        }
                        break;
                    case "图例项标示":
                        {
                            ksResult.KsAnswerTxt = chart.SeriesCollection(seriesIndex).Points(seriesPoint).DataLabel.ShowLegendKey.ToString();
                        }
                        break;
                    case "标签位置":
                        {

                            // The position is compared as an integer against each enum member cast
                            // to int. Only centre, outside end, inside end and best fit get
                            // wording; any other position leaves KsAnswerTxt holding whatever it
                            // had before.
                            int iValue = Convert.ToInt32(chart.SeriesCollection(seriesIndex).Points(seriesPoint).DataLabel.Position);
                            switch (iValue)
                            {
                                case (int)PPT.XlDataLabelPosition.xlLabelPositionCenter:
                                    ksResult.KsAnswerTxt = "居中";
                                    break;
                                case (int)PPT.XlDataLabelPosition.xlLabelPositionOutsideEnd:
                                    ksResult.KsAnswerTxt = "数据标签外";
                                    break;
                                case (int)PPT.XlDataLabelPosition.xlLabelPositionInsideEnd:
                                    ksResult.KsAnswerTxt = "数据标签内";
                                    break;
                                case (int)PPT.XlDataLabelPosition.xlLabelPositionBestFit:
                                    ksResult.KsAnswerTxt = "最佳匹配";
                                    break;
                            }
                        }
                        break;
                    case "数据标签位置":
                        {
                            // Unlike the case above, this gives the enum's own text, such as
                            // "xlLabelPositionCenter", with no translation.
                            ksResult.KsAnswerTxt = chart.SeriesCollection(seriesIndex).Points(seriesPoint).DataLabel.Position.ToString();
                        }
                        break;
                    case "数据标签字体大小":
                        {
                            ksResult.KsAnswerTxt = chart.SeriesCollection(seriesIndex).Points(seriesPoint).DataLabel.Font.Size.ToString();
                        }
                        break;
                    default:
                        {
                            // A null name also falls through to here, since a string switch sends
                            // null to default.
                            ksResult.KsAnswerTxt = chart.SeriesCollection(seriesIndex).Points(seriesPoint).DataLabel.NumberFormat.ToString();
                        }
                        break;
                }
            }
            catch
            {
                // KsAnswerTxt is not reset here, so it keeps any earlier value and ErrInfo alone
                // marks the failure.
                ksResult.ErrInfo = "未设置数据标签格式!";
            }

        }
        #endregion
    }
}
