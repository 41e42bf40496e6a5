/*
 * Reads properties from a PowerPoint chart through the Office interop object model and reports
 * them as text in KsAnswerOfString results. The class's Define1, Define2 and Define8 values choose
 * which axis, series or plot-area property is read and which parts are reported. The plot-area
 * reader creates its own answer. The axis, data-point and series-name readers fill in an answer
 * the caller passes in, setting KsAnswerTxt and in some cases KsAnswerDescription. Multi-part
 * results are labelled fragments joined with '|' or ';'.
 */
using SYNETOR.QB.FileOperationItem.Mark.CommonUtils;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System;
using System.Linq;
using System.Reflection;
using System.Text;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com
{
    public partial class PptParseParamOfChartCom : AbstractPptParseParamOfChart
    {
        /// <summary>
        /// Returns a new answer whose text is the ToString of the PlotArea property that Define8
        /// names, read through reflection on the COM object.
        /// </summary>
        private IKsAnswer GetChartPlotProps(Microsoft.Office.Interop.PowerPoint.Chart chart)
        {
            KsAnswerOfString ksResult = new KsAnswerOfString();
            ksResult.KsAnswerTxt = ComReflectionUtils.GetPropertyByProps(chart.PlotArea, Define8).ToString();
            return ksResult;
        }
        /// <summary>
        /// Picks one axis from Define1 (axis type) and Define2 (axis group), then reports the
        /// property that pptEnum selects. If pptEnum matches none of the handled cases, KsAnswerTxt
        /// is left as the caller set it, and only the description is written.
        /// </summary>
        private void GetChartAxisProps(KsAnswerOfString ksResult, PptChartEnum pptEnum, Microsoft.Office.Interop.PowerPoint.Chart chart)
        {
            int xOrYAxis = 1;//Excel.XlAxisType.xlCategory;
            // An empty or non-integer Define1 keeps the default 1, the category axis; for example,
            // Define1 "2" asks Axes for the value axis instead.
            if (!string.IsNullOrEmpty(Define1) && StringUtils.IsInteger(Define1))
            {
                xOrYAxis = Convert.ToInt32(Define1);
            }
            Microsoft.Office.Interop.PowerPoint.Axis axis = null;
            // If Define2 mentions the secondary axis, the secondary axis group is used; any other
            // text falls back to the primary group.
            if (Define2.Contains("次要坐标轴"))
            {
                axis = (Microsoft.Office.Interop.PowerPoint.Axis)chart.Axes(xOrYAxis, Microsoft.Office.Interop.PowerPoint.XlAxisGroup.xlSecondary);
            }
            else
            {
                axis = (Microsoft.Office.Interop.PowerPoint.Axis)chart.Axes(xOrYAxis, Microsoft.Office.Interop.PowerPoint.XlAxisGroup.xlPrimary);
            }
            if (pptEnum == PptChartEnum.ChartAxisMinScale)
            {
                ksResult.KsAnswerTxt = axis.MinimumScale.ToString();           
            }
            else if (pptEnum == PptChartEnum.ChartAxisMaxScale)
            {
                ksResult.KsAnswerTxt = axis.MaximumScale.ToString();           
            }
            else if (pptEnum == PptChartEnum.ChartAxisMajorUnit)
            {
                ksResult.KsAnswerTxt = axis.MajorUnit.ToString();           
            }
            else if (pptEnum == PptChartEnum.ChartAxisHasMajorGridlines)
            {
                ksResult.KsAnswerTxt = axis.HasMajorGridlines.ToString();           
            }
            else if (pptEnum == PptChartEnum.FormatAxis)
            {
                // Each keyword found in Define2 adds one labelled fragment. The order of these
                // checks fixes the order of the output, not the order of the keywords in Define2.
                string define2 = Define2;
                string result = "";
                if (define2.Contains("刻度线标记"))
                {
                    // With both tick types requested, the major fragment keeps its '|' inside the
                    // parentheses, giving e.g. "刻度线标记（主要类型:X|次要类型:Y）".
                    result += "刻度线标记（";
                    if (define2.Contains("主要类型"))
                    {
                        result += string.Format("主要类型:{0}|", axis.MajorTickMark.ToString());
                    }
                    if (define2.Contains("次要类型"))
                    {
                        result += string.Format("次要类型:{0}", axis.MinorTickMark.ToString());
                    }
                    result += "）";
                }
                if (define2.Contains("坐标轴位置"))
                {
                    // Any exception raised while reading AxisBetweenCategories is caught and
                    // replaced by a not-found note, so the later fragments are still built.
                    try
                    {
                        result += string.Format("坐标轴位置是否在刻度线之间:{0}|", axis.AxisBetweenCategories.ToString());
                    }
                    catch
                    {
                        result += "未找到坐标轴位置属性|";
                    }
                    
                }
                if (define2.Contains("坐标轴字体设置"))
                {
                    // Contains matches the asterisk literally here; it is not a wildcard, so
                    // Define2 must hold "*字体" exactly.
                    if (define2.Contains("*字体"))
                    {
                        result += string.Format("字体:{0}|", axis.TickLabels.Font.Name);
                    }
                    if (define2.Contains("字号"))
                    {
                        result += string.Format("字号:{0}|", axis.TickLabels.Font.Size);
                    }
                }
                if (define2.Contains("数字格式"))
                {
                    result += string.Format("数字格式：{0}|", axis.TickLabels.NumberFormat.ToString());
                }
                // Only leading and trailing pipes are removed; "字体:Arial|字号:12|" becomes
                // "字体:Arial|字号:12", and inner separators stay.
                ksResult.KsAnswerTxt = result.Trim('|');
            }

            // Only the value 1 is labelled X axis; any other axis type, such as 2 or 3, is
            // described as Y axis.
            ksResult.KsAnswerDescription = xOrYAxis == 1? "X轴": "Y轴";
        }
        /// <summary>
        /// seriesIndex and seriesPoint are passed straight to the 1-based COM collections. Only the
        /// line dash style is reported, and only when propName contains both the line keyword and
        /// the dash-style keyword. Otherwise the text is empty, but the description is still set.
        /// </summary>
        private void GetChartSeriesProps(KsAnswerOfString ksResult, Microsoft.Office.Interop.PowerPoint.Chart chart,
            int seriesIndex, int seriesPoint, string propName)
        {
            int seriesCount = chart.SeriesCollection(Type.Missing).count;
            Microsoft.Office.Interop.PowerPoint.Series series = (Microsoft.Office.Interop.PowerPoint.Series)chart.SeriesCollection(seriesIndex);
            Microsoft.Office.Interop.PowerPoint.Point point = (Microsoft.Office.Interop.PowerPoint.Point)series.Points(seriesPoint);
            string resultStr = "";
            if (propName.Contains("线条"))
            {
                if (propName.Contains("短划线类型"))
                {
                    resultStr += "短划线类型:";
                    // The dash style is compared as an int against MsoLineDashStyle. Any unlisted
                    // value, including a mixed style, is reported as "无".
                    switch (Convert.ToInt32(point.Format.Line.DashStyle))
                    {
                        case (int)Microsoft.Office.Core.MsoLineDashStyle.msoLineSolid:
                            resultStr += "实线";
                            break;
                        case (int)Microsoft.Office.Core.MsoLineDashStyle.msoLineSquareDot:
                            resultStr += "方点";
                            break;
                        case (int)Microsoft.Office.Core.MsoLineDashStyle.msoLineRoundDot:
                            resultStr += "圆点";
                            break;
                        case (int)Microsoft.Office.Core.MsoLineDashStyle.msoLineDash:
                            resultStr += "短划线";
                            break;
                        case (int)Microsoft.Office.Core.MsoLineDashStyle.msoLineDashDot:
                            resultStr += "划线-点";
                            break;
                        case (int)Microsoft.Office.Core.MsoLineDashStyle.msoLineDashDotDot:
                            resultStr += "划线-点-点";
                            break;
                        case (int)Microsoft.Office.Core.MsoLineDashStyle.msoLineLongDash:
                            resultStr += "长线划";
                            break;
                        case (int)Microsoft.Office.Core.MsoLineDashStyle.msoLineLongDashDot:
                            resultStr += "长线划-点";
                            break;
                        case (int)Microsoft.Office.Core.MsoLineDashStyle.msoLineLongDashDotDot:
                            resultStr += "长划线-点-点";
                            break;
                        default:
                            resultStr += "无";
                            break;
                    }
                    // The trailing '|' is kept here; unlike the axis reader, this result is not
                    // trimmed.
                    resultStr += "|";
                }
            }
            ksResult.KsAnswerTxt = resultStr;
            // For example, seriesIndex 2 and seriesPoint 3 give the description "系列2第3个数据点格式".
            ksResult.KsAnswerDescription = string.Format("系列{0}第{1}个数据点格式", seriesIndex.ToString(), seriesPoint.ToString());
        }
        private void GetChartSeriesName(KsAnswerOfString ksResult, Microsoft.Office.Interop.PowerPoint.Chart chart)
        {
            int seriesCount = chart.SeriesCollection(Type.Missing).count;
            // With no Define1, every series name is listed, each followed by ';', e.g.
            // "Sales;Cost;".
            if (string.IsNullOrEmpty(Define1))
            {
                StringBuilder resultSb = new StringBuilder();
                foreach (Microsoft.Office.Interop.PowerPoint.Series ser in chart.SeriesCollection(Type.Missing))
                {
                    resultSb.Append(ser.Name + ";");
                }
                ksResult.KsAnswerTxt = resultSb.ToString();
            }
            else
            {
                // Define1 is used here as a 1-based series index despite the variable name; a
                // non-integer value falls back to the first series.
                int xOrYAxis = 1;
                if (StringUtils.IsInteger(Define1))
                {
                    xOrYAxis = Convert.ToInt32(Define1);
                }
                Microsoft.Office.Interop.PowerPoint.Series series = (Microsoft.Office.Interop.PowerPoint.Series)chart.SeriesCollection(xOrYAxis);
                ksResult.KsAnswerTxt = series.Name;
            }           
        }
    }
}
