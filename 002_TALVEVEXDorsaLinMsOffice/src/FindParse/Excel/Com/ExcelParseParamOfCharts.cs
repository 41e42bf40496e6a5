/*
 * Reads one chart property from a COM Excel workbook and returns it as text for answer scoring.
 * GetKsAnswer parses the property key into an ExcelChartsEnu, finds the worksheet and the chart by
 * its 1-based index, then switches on the enum to read the property. Series Y and X values are
 * flattened into comma-joined strings through JoinToString, which rounds numeric entries to two
 * decimals, and RemoveLastSplitChar, which trims the trailing comma. Only a non-workbook argument
 * throws; an unknown key, a missing sheet or a missing chart is reported through ErrInfo.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Excel;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com
{
    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// (系列:`$INDEX`;[标签:`$SN`;类型:`$LN`])^(系列类型:柱状图;Y轴数值:12)Excel图表获取
    /// </summary>
    public partial class ExcelParseParamOfCharts : AbstracExcelParseParamOfCharts
    {
        /// <summary>
        /// 获取图表相关的考生答案：图表为SheetName工作表中的第FndChartIndex个图表，系列为第Find_SeriesIndex个
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            _Workbook book = obj as _Workbook;
            if (book == null)
            {
                throw new IllegalMarkParamException("ExcelParseParamOfCharts", "不是要求的MSExcel._Workbook类型！");
            }
            ExcelChartsEnu chartsEnu = ExcelChartsEnu.NotSupport;
            try
            {
                // The parse ignores case. A null or unmatched key throws and falls back to
                // NotSupport. A numeric string also parses, even when no member has that value,
                // and such a value ends in the default branch of the switch.
                chartsEnu = (ExcelChartsEnu)Enum.Parse(typeof(ExcelChartsEnu), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                chartsEnu = ExcelChartsEnu.NotSupport;
            }
            KsAnswerOfString ksAnswer = new KsAnswerOfString();
            if (chartsEnu == ExcelChartsEnu.NotSupport)
            {
                ksAnswer.ErrInfo = "不支持的属性类型！";
                return ksAnswer;
            }
            // The sheet is looked up by SheetName or SheetNameAlias. A null result becomes an
            // error answer rather than an exception.
            Worksheet sheet = ExcelComSheets.Find(book, SheetName, SheetNameAlias);
            if (sheet == null)
            {
                ksAnswer.ErrInfo = "参数指定的sheet:'" + SheetName + "'不存在！";
                return ksAnswer;
            }
            // ChartObjects is reached through dynamic late binding on the worksheet.
            dynamic chartObjects = ((dynamic)sheet).ChartObjects();
            // FndChartIndex is 1-based, like COM collections. Zero or a negative index gives false
            // without reading Count. With 2 charts, an index of 3 also gives false.
            bool hasChart = FndChartIndex > 0 && chartObjects.Count >= FndChartIndex;
            // HasChart must answer even when the chart is absent, so it is handled before the
            // missing-chart error.
            if (chartsEnu == ExcelChartsEnu.HasChart)
            {
                ksAnswer.KsAnswerTxt = hasChart ? "true" : "false";
                return ksAnswer;
            }
            if (!hasChart)
            {
                ksAnswer.ErrInfo = "没有找到第" + FndChartIndex + "个Chart";
                return ksAnswer;
            }
            Excel.Chart chart = chartObjects.Item(FndChartIndex).Chart;
            object value = null;
            switch (chartsEnu)
            {
                case ExcelChartsEnu.ChartType: value = chart.ChartType; break;
                case ExcelChartsEnu.GetChartName: value = chartObjects.Item(FndChartIndex).Name; break;
                case ExcelChartsEnu.HasChartTitle: value = chart.HasTitle; break;
                // ChartTitle is read only when HasTitle is true; otherwise the answer is an empty
                // string.
                case ExcelChartsEnu.GetChartTitle: value = chart.HasTitle ? chart.ChartTitle.Text : ""; break;
                case ExcelChartsEnu.GetHasLegend: value = chart.HasLegend; break;
                case ExcelChartsEnu.GetPlotBy: value = chart.PlotBy; break;
                case ExcelChartsEnu.GetChartStyle: value = chart.ChartStyle; break;
                case ExcelChartsEnu.GetHasDataTable: value = chart.HasDataTable; break;
                // The series cases all take series number Find_SeriesIndex from SeriesCollection.
                case ExcelChartsEnu.SeriesName: value = chart.SeriesCollection(Find_SeriesIndex).Name; break;
                case ExcelChartsEnu.SeriesChartType: value = chart.SeriesCollection(Find_SeriesIndex).ChartType; break;
                case ExcelChartsEnu.SeriesFormula: value = chart.SeriesCollection(Find_SeriesIndex).Formula; break;
                case ExcelChartsEnu.SeriesValue: value = GetSeriesValues(chart.SeriesCollection(Find_SeriesIndex)); break;
                case ExcelChartsEnu.SeriesXValues: value = GetSeriesXValues(chart.SeriesCollection(Find_SeriesIndex)); break;
                case ExcelChartsEnu.ChartFill: value = GetChartFill(chart); break;
                case ExcelChartsEnu.ChartFormat: value = GetChartFormat(chart); break;
                case ExcelChartsEnu.ChartCustomProperties: value = GetChartCustomProperties(chart); break;
                default:
                    ksAnswer.ErrInfo = "不支持的属性类型！";
                    return ksAnswer;
            }
            // A boolean becomes "True" or "False", unlike the lowercase text returned for
            // HasChart. ChartType becomes the name of its XlChartType member.
            ksAnswer.KsAnswerTxt = Convert.ToString(value);
            return ksAnswer;
        }

        /// <summary>
        /// 获取图表的Y值
        /// </summary>
        /// <param name="ArrySeries"></param>
        /// <returns></returns>
        private string GetSeriesValues(Excel.Series ArrySeries)
        {
            StringBuilder SB = new StringBuilder(string.Empty);
            string result = string.Empty;
            // Values comes back as a COM array. Null entries are skipped, so positions are not
            // kept: {1.234, null, 5} becomes "1.23,5".
            foreach (var item in ArrySeries.Values as Array)
            {
                if (item != null)
                {
                    JoinToString(SB, item);
                }
            }
            result = RemoveLastSplitChar(SB.ToString());
            return result;
        }
        /// <summary>
        /// 获取图表的X值
        /// </summary>
        /// <param name="ArrySeries"></param>
        /// <returns></returns>
        private string GetSeriesXValues(Excel.Series ArrySeries)
        {
            string result = string.Empty;
            StringBuilder SB = new StringBuilder(string.Empty);
            // Category labels follow the same rules as the Y values: nulls are dropped, numbers
            // are rounded and text is kept as is.
            foreach (var item in ArrySeries.XValues as Array)
            {
                if (item != null)
                {
                    JoinToString(SB, item);
                }
            }
            result = RemoveLastSplitChar(SB.ToString());
            return result;
        }
        /// <summary>
        /// 拼接字符串
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="item"></param>
        private void JoinToString(StringBuilder sb, object item)
        {
            // Text counts as numeric when double.TryParse accepts it under the current culture.
            // Such values are rounded to two decimals, so 3.14159 gives "3.14" and 2.5 stays
            // "2.5". Every entry gets a trailing comma, which the callers strip afterwards.
            if (IsNumeric(item.ToString()))
            {
                sb.Append(Math.Round(double.Parse(item.ToString()), 2).ToString() + ",");
            }
            else
            {
                sb.Append(item.ToString() + ",");
            }

        }
        /// <summary>
        /// 移除最后一个字符
        /// </summary>
        /// <param name="strSrc"></param>
        /// <returns></returns>
        public static string RemoveLastSplitChar(string strSrc)
        {
            // Empty or whitespace input comes back unchanged. Only one trailing comma is removed,
            // so "1,2," becomes "1,2".
            if (string.IsNullOrWhiteSpace(strSrc))
                return strSrc;
            else if (strSrc.EndsWith(","))
                return strSrc.Substring(0, strSrc.Length - 1);
            else
                return strSrc;
        }
        /// <summary>
        /// 是否为可以转换的数值
        /// </summary>
        /// <param name="strSrc"></param>
        /// <returns></returns>
        public static bool IsNumeric(string strSrc)
        {
            // A null or empty string counts as non-numeric before parsing. Otherwise the result is
            // whatever double.TryParse gives under the current culture.
            if (string.IsNullOrEmpty(strSrc))
                return false;
            else
            {
                double val;
                if (double.TryParse(strSrc, out val))
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// 获取图表
        /// </summary>
        /// <param name="chartObj"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private object GetChartObject(Excel.Chart chartObj, ref string type)
        {
            object data_obj = null;
            // Define1 is tested in a fixed order and the first marker found wins. Only the plot
            // area and back wall branches set type; the other branches leave it as passed in. If
            // no marker matches, the method returns null.
            if (Define1.Contains("绘图区："))
            {
                data_obj = chartObj.PlotArea;
                type = "绘图区";
            }
            else if (Define1.Contains("背景墙："))
            {
                data_obj = chartObj.BackWall;
                type = "背景墙";
            }
            else if (Define1.Contains("图表区："))
            {
                data_obj = chartObj.ChartArea;
            }
            else if (Define1.Contains("系列："))
            {
                data_obj = chartObj.SeriesCollection(Find_SeriesIndex);
            }
            else if (Define1.Contains("数据点："))
            {
                // For "数据点：" the chart group at position Find_SeriesIndex is returned, not a
                // point.
                data_obj = chartObj.ChartGroups(Find_SeriesIndex);
            }
            else if (Define1.Contains("数据标签："))
            {
                // Find_SeriesPoints picks the point within series Find_SeriesIndex whose DataLabel
                // is returned.
                data_obj = chartObj.SeriesCollection(Find_SeriesIndex).Points(Find_SeriesPoints).DataLabel;
            }
            return data_obj;
        }
    }
}
