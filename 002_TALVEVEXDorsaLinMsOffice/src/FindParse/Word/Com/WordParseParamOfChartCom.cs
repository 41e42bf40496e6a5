/*
 * Reads one property of a chart in a Word document through COM interop and returns it as a string
 * answer for scoring. GetKsAnswer first checks that it was given a Word _Document. It then turns
 * OpvbKey.PropKey into a WordChartEnu value and finds chart number ChartNum with GetChart. Finally
 * it branches on that value to read a chart, axis, series, point or data-label property. A wrong
 * input type throws, while an unsupported key, a missing chart and most missing-setting cases are
 * reported through ErrInfo on the returned answer.
 */
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System;
using System.Text;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    using Word = Microsoft.Office.Interop.Word;

    public partial class WordParseParamOfChartCom : AbstractWordParseParamOfChart
    {
        #region IQuestParseParam 成员

        /// <summary>
        /// Returns a KsAnswerOfString whose KsAnswerTxt holds the property text, or whose ErrInfo
        /// holds a message when the key is unsupported, the chart is missing or a needed setting is
        /// absent.
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            Microsoft.Office.Interop.Word._Document oDoc = obj as Microsoft.Office.Interop.Word._Document;
            // Null and any non-document object both end here, so callers get an exception rather
            // than an answer carrying ErrInfo.
            if (oDoc == null)
            {
                throw new IllegalMarkParamException("WordParseParamOfChartCom", "不是要求的MSWord._Document类型");
            }

            WordChartEnu wce = WordChartEnu.NotSupport;
            try
            {
                // Parsing ignores case, so "charttype" matches ChartType. Null, empty or unknown
                // names throw and are caught below as NotSupport. A numeric string parses to that
                // number even if no member has it, matches no branch, and leaves the answer empty.
                wce = (WordChartEnu)(Enum.Parse(typeof(WordChartEnu), OpvbKey.PropKey, true));
            }
            catch
            {
                wce = WordChartEnu.NotSupport;
            }
            KsAnswerOfString kfa = new KsAnswerOfString();
            // A key that literally names NotSupport is also rejected here.
            if (wce == WordChartEnu.NotSupport)
            {
                kfa.ErrInfo = "不支持的属性类型！";
                return kfa;
            }

            // A null result means the document has no chart at that position, and the lookup stops
            // with an error message.
            Microsoft.Office.Interop.Word.Chart oChart = GetChart(oDoc, ChartNum);
            if (oChart == null)
            {
                kfa.ErrInfo = "文档中没有第'" + ChartNum.ToString() + "'个图表!";
                return kfa;
            }

            // A series index below 1, including zero or negative, is clamped to 1 because COM
            // collections here are 1-based. The data-label branches read SeriesIndex
            // directly and do not get this clamp.
            int i_seriesIndex = this.SeriesIndex;
            if (i_seriesIndex < 1)
                i_seriesIndex = 1;

            // Each key reads exactly one branch. A parsed value that no branch handles returns the
            // answer with neither text nor error set.
            if (wce == WordChartEnu.ChartType)
            {
                // Enum ToString gives the member name, or the number as text when the value is not
                // a defined member.
                kfa.KsAnswerTxt = oChart.ChartType.ToString();
            }
            else if (wce == WordChartEnu.ChartStyle)
            {
                kfa.KsAnswerTxt = oChart.ChartStyle.ToString();
                kfa.KsAnswerDescription = String.Format("第{0}个图表样式", ChartNum);
            }
            else if (wce == WordChartEnu.ChartBgFillType)
            {
                kfa.KsAnswerTxt = oChart.ChartArea.Fill.Type.ToString();
            }
            else if (wce == WordChartEnu.ChartTitleCaption)
            {
                // ChartTitle is only touched when HasTitle is true, and a chart without a title
                // gets an error message instead of text.
                if (oChart.HasTitle)
                {
                    kfa.KsAnswerTxt = oChart.ChartTitle.Caption;
                }
                else
                {
                    kfa.ErrInfo = "没有设置标题";
                }
            }
            else if (wce == WordChartEnu.HasTitle)
            {
                kfa.KsAnswerTxt = oChart.HasTitle.ToString();
            }
            else if (wce == WordChartEnu.HasLegend)
            {
                kfa.KsAnswerTxt = oChart.HasLegend.ToString();
            }
            else if (wce == WordChartEnu.GetHasLegend)
            {
                // A chart without a legend yields an empty string here, not an error.
                kfa.KsAnswerTxt = oChart.HasLegend ? oChart.Legend.Position.ToString() : "";
            }
            else if (wce == WordChartEnu.ChartGridlines)
            {
                // The axis fetched with 2 supplies the first and third flags and the axis fetched
                // with 1 supplies the second and fourth. The result has a fixed shape of four
                // label_flag pairs joined by '|', each flag being True or False.
                Word.Axis oAxisH = oChart.Axes(2, Word.XlAxisGroup.xlPrimary);
                Word.Axis oAxisV = oChart.Axes(1, Word.XlAxisGroup.xlPrimary);
                kfa.KsAnswerTxt = String.Format("主轴主要水平网格线_{0}|主轴主要垂直网格线_{1}|主轴次要水平网格线_{2}|主轴次要垂直网格线_{3}", oAxisH.HasMajorGridlines.ToString(), oAxisV.HasMajorGridlines.ToString(), oAxisH.HasMinorGridlines.ToString(), oAxisV.HasMinorGridlines.ToString());
            }
            else if (wce == WordChartEnu.ChartTitleIncludeInLayout)
            {
                if (oChart.HasTitle)
                {
                    kfa.KsAnswerTxt = oChart.ChartTitle.IncludeInLayout.ToString();
                }
                else
                {
                    kfa.ErrInfo = "没有设置标题";
                }
            }
            else if (wce == WordChartEnu.ChartPrimaryAxisMaxScale)
            {
                Word.Axis oAxis = oChart.Axes(Word.XlAxisType.xlValue, Word.XlAxisGroup.xlPrimary);
                kfa.KsAnswerTxt = oAxis.MaximumScale.ToString();
            }
            else if (wce == WordChartEnu.ChartPrimaryAxisUnit)
            {
                Word.Axis oAxis = oChart.Axes(Word.XlAxisType.xlValue, Word.XlAxisGroup.xlPrimary);
                kfa.KsAnswerTxt = oAxis.MajorUnit.ToString();
            }
            else if (wce == WordChartEnu.AxisCustomAttr)
            {
                // Starts empty so each option named in Define1 can append "value|". Output order
                // follows the code, not Define1's wording: a Define1 naming both minimum and
                // maximum gives, for example, "0|100" after trimming. A null Define1 throws at the
                // first Contains.
                kfa.KsAnswerTxt = "";
                Word.Axis oAxis = oChart.Axes(Word.XlAxisType.xlValue, Word.XlAxisGroup.xlPrimary);

                if (this.Define1.Contains("最小值"))
                {
                    kfa.KsAnswerTxt += oAxis.MinimumScale.ToString() + "|";
                }
                if (this.Define1.Contains("最大值"))
                {
                    kfa.KsAnswerTxt += oAxis.MaximumScale.ToString() + "|";
                }
                if (this.Define1.Contains("对数刻度"))
                {
                    // Reading LogBase can throw on this axis, and the catch appends a placeholder
                    // so the other options still appear.
                    try
                    { kfa.KsAnswerTxt += oAxis.LogBase.ToString() + "|"; }
                    catch { kfa.KsAnswerTxt += "无|"; }
                }
                if (this.Define1.Contains("横坐标轴交叉"))
                {
                    kfa.KsAnswerTxt += oAxis.CrossesAt.ToString() + "|";
                }
                // Both display-unit options contain this shorter keyword, so they are only checked
                // when it is present. The label flag is appended without a trailing separator.
                if (this.Define1.Contains("单位"))
                {
                    if (this.Define1.Contains("显示单位"))
                    {
                        kfa.KsAnswerTxt += oAxis.DisplayUnit.ToString() + "|";
                    }
                    if (this.Define1.Contains("是否显示刻度单位标签"))
                    {
                        kfa.KsAnswerTxt += oAxis.HasDisplayUnitLabel.ToString();
                    }
                }
                // Only leading and trailing '|' are removed, so "5|" becomes "5" and an empty
                // result stays empty.
                kfa.KsAnswerTxt = kfa.KsAnswerTxt.Trim(new char[] { '|' });
                kfa.KsAnswerDescription = String.Format("第{0}个图表坐标轴选项({1})", ChartNum, this.Define1);
            }
            else if (wce == WordChartEnu.SeriesValues)
            {
                // Values is cast to Array and each element is added by ScoringConst.JoinToString.
                // RemoveLastSplitChar then drops the final separator that this leaves.
                Word.Series oSeries = oChart.SeriesCollection(i_seriesIndex) as Word.Series;
                System.Text.StringBuilder stb = new System.Text.StringBuilder();
                foreach (object i_test in (Array)oSeries.Values)
                {
                    ScoringConst.JoinToString(stb, i_test);
                }
                kfa.KsAnswerTxt = ScoringConst.RemoveLastSplitChar(stb.ToString());
            }
            else if (wce == WordChartEnu.GapWidth)
            {
                // Here the clamped index selects a chart group, not a series.
                Word.ChartGroup oGroup = oChart.ChartGroups(i_seriesIndex);
                kfa.KsAnswerTxt = oGroup.GapWidth.ToString();
            }
            else if (wce == WordChartEnu.SeriesXValues)
            {
                Word.Series oSeries = oChart.SeriesCollection(i_seriesIndex) as Word.Series;
                System.Text.StringBuilder stb = new System.Text.StringBuilder();
                foreach (object i_test in (Array)oSeries.XValues)
                {
                    ScoringConst.JoinToString(stb, i_test);
                }
                kfa.KsAnswerTxt = ScoringConst.RemoveLastSplitChar(stb.ToString());
            }
            else if (wce == WordChartEnu.ChartSeriesTilte)
            {
                StringBuilder stbTitle = new StringBuilder();
                // The four calls append to one builder in a fixed order: axis 1 primary, axis 1
                // secondary, axis 2 primary, axis 2 secondary.
                GetAxisTitle(stbTitle, oChart, 1, Word.XlAxisGroup.xlPrimary);
                GetAxisTitle(stbTitle, oChart, 1, Word.XlAxisGroup.xlSecondary);
                GetAxisTitle(stbTitle, oChart, 2, Word.XlAxisGroup.xlPrimary);
                GetAxisTitle(stbTitle, oChart, 2, Word.XlAxisGroup.xlSecondary);

                kfa.KsAnswerTxt = stbTitle.ToString();
            }
            else if (wce == WordChartEnu.MarkerStyle)
            {
                Word.Series oSeries = oChart.SeriesCollection(i_seriesIndex) as Word.Series;
                kfa.KsAnswerTxt = oSeries.MarkerStyle.ToString();
            }
            else if (wce == WordChartEnu.HasChartTypeContent)
            {
                // Type and style are joined with no separator, so the text is the type name
                // followed directly by the style number.
                kfa.KsAnswerTxt = oChart.ChartType.ToString() + oChart.ChartStyle.ToString();
            }
            else if (wce == WordChartEnu.SecondaryPlotCount)
            {
                Word.Series oSeries = oChart.SeriesCollection(i_seriesIndex) as Word.Series;
                // The point count is taken from the length of XValues, and points are visited from
                // 1 to that length. For example, 5 x-values with 2 points on the secondary plot
                // give "2".
                int iValueArr = (oSeries.XValues as Array).Length;
                int iCount = 0;
                for (int i = 1; i <= iValueArr; i++)
                {
                    Word.Point p = oSeries.Points(i) as Word.Point;
                    if (p.SecondaryPlot)
                    {
                        iCount += 1;
                    }
                }

                kfa.KsAnswerTxt = iCount.ToString();
            }
            else if (wce == WordChartEnu.DataLabel)
            {
                // HasDataLabels is checked first so DataLabels is only read when labels exist.
                // Otherwise the answer carries an error message.
                if (oChart.SeriesCollection(i_seriesIndex).HasDataLabels)
                {
                    string sRet = Convert.ToString(oChart.SeriesCollection(i_seriesIndex).DataLabels.Type);
                    kfa.KsAnswerTxt = sRet;
                }
                else
                {
                    kfa.ErrInfo = "没有设置数据标志";
                }
            }
            else if (wce == WordChartEnu.SeriesPointsDataLabelStyle)
            {
                try
                {
                    // This branch uses SeriesIndex without the clamp, together with point
                    // Find_SeriesPoints. Any COM failure inside the block, such as a missing point
                    // or label, is caught and reported as an error message.
                    // Find_SeriesPointsFormat picks the property, and an unmatched name falls to
                    // NumberFormat.
                    Word.DataLabel t = oChart.SeriesCollection(SeriesIndex).Points(Find_SeriesPoints).DataLabel as Word.DataLabel;
                    switch (Find_SeriesPointsFormat)
                    {
                        case "显示范围": kfa.KsAnswerTxt = t.ShowRange.ToString(); break;
                        case "系列名称": kfa.KsAnswerTxt = t.ShowSeriesName.ToString(); break;
                        case "类别名称": kfa.KsAnswerTxt = t.ShowCategoryName.ToString(); break;
                        case "值": kfa.KsAnswerTxt = t.ShowValue.ToString(); break;
                        case "百分比": kfa.KsAnswerTxt = t.ShowPercentage.ToString(); break;
                        case "图例项标示": kfa.KsAnswerTxt = t.ShowLegendKey.ToString(); break;
                        case "标签位置":
                            // The raw integer position is mapped to fixed text labels, with two
                            // values sharing the centred label. A value not listed is returned as
                            // its number in text.
                            int wdlp = (int)t.Position;
                            switch (wdlp)
                            {
                                case -4152:
                                    kfa.KsAnswerTxt = "靠右"; break;
                                case -4108:
                                case -4018:
                                    kfa.KsAnswerTxt = "居中"; break;
                                case -4131:
                                    kfa.KsAnswerTxt = "靠左"; break;
                                case 0:
                                    kfa.KsAnswerTxt = "靠上"; break;
                                case 1:
                                    kfa.KsAnswerTxt = "靠下"; break;
                                case 3:
                                    kfa.KsAnswerTxt = "数据标签内"; break;
                                case 2:
                                    kfa.KsAnswerTxt = "数据标签外"; break;
                                case 5:
                                    kfa.KsAnswerTxt = "最佳匹配"; break;
                                default:
                                    kfa.KsAnswerTxt = wdlp.ToString();
                                    break;
                            }
                            break;
                        case "分隔符":
                            // A single space and a newline are returned as word labels, and any
                            // other separator is returned unchanged.
                            string str = t.Separator.ToString();
                            switch (str)
                            {
                                case " ": kfa.KsAnswerTxt = "空格"; break;
                                case "\n": kfa.KsAnswerTxt = "分行符"; break;
                                default:
                                    kfa.KsAnswerTxt = str; break;
                            }
                            break;
                        default:
                            kfa.KsAnswerTxt = t.NumberFormat.ToString(); break;
                    }
                }
                catch
                {
                    kfa.ErrInfo = "未设置数据标签格式!";
                }
            }
            else if (wce == WordChartEnu.SeriesPointsDataLabelValue)
            {
                try
                {
                    // The label text is read as is, and any failure on the way to it is reported
                    // as an error message.
                    kfa.KsAnswerTxt = oChart.SeriesCollection(SeriesIndex).Points(Find_SeriesPoints).DataLabel.Text;
                }
                catch
                {
                    kfa.ErrInfo = "未设置数据标签!";
                }
            }
            else if (wce == WordChartEnu.ChartFormat)
            {
                // The whole result comes from GetChartFormat, and ChartCustomProperties below
                // likewise takes GetChartCustomProperties's string unchanged.
                kfa.KsAnswerTxt = GetChartFormat(oChart);
            }
            else if (wce == WordChartEnu.ChartCustomProperties)
            {
                kfa.KsAnswerTxt = GetChartCustomProperties(oChart);
            }

            // Every branch after the chart lookup falls through to this single return.
            return kfa;
        }
        #endregion
    }
}
