/*
 * Reads one property of a chart in a PowerPoint presentation and returns it as a string answer.
 * GetKsAnswer turns the property key into a PptChartEnum value and checks that the slide SlideNum
 * exists. It then either counts the chart shapes on that slide or walks them to the ChartNum-th
 * chart and reads the requested property. Slide, chart and series positions are all 1-based,
 * matching COM collection indexing. Every rejection comes back as ErrInfo on a KsAnswerOfString
 * instead of an exception, except a wrong input type. Several properties are handed to helper
 * methods of the partial class, which either fill the answer or return their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.PowerPoint;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System.Diagnostics;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.CommonUtils;
using Microsoft.Office.Core;
using SYNETOR.QB.FileOperationItem.Mark.MsOffice.FindParse.PowerPoint.Utils;
using MSPowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com {
    /// <summary>
    ///  PowerPoint中相关的Shape形状查找参数类
    /// </summary>
    public partial class PptParseParamOfChartCom : AbstractPptParseParamOfChart {
        /// <summary>
        ///  PowerPoint中相关的Shape形状查找参数类
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath) {
            //类型不符合,抛出的异常.
            //MSPowerPoint._Presentation
            // ReSharper disable once SuspiciousTypeConversion.Global
            var presentation = obj as MSPowerPoint._Presentation;
            // The caller must pass a live COM presentation object; anything else is a parameter
            // error, raised as an exception rather than returned as ErrInfo.
            if (presentation == null) throw new IllegalMarkParamException("PptParseParamOfSmartArtCom", "不是要求的MSPowerPoint._Presentation类型！");
            //获取枚举
            PptChartEnum 图表参数;
            try {
                // The parse ignores case, so a key such as "charttype" still maps to ChartType;
                // any key that is not an enum name falls into the catch.
                图表参数 = (PptChartEnum)Enum.Parse(typeof(PptChartEnum), OpvbKey.PropKey, true);
            }
            catch (System.Exception) {

                // An unknown key is mapped to NotSupport so that it is rejected by the check
                // below, with no exception reaching the caller.
                图表参数 = PptChartEnum.NotSupport;
            }
            ////定义返回答案对象
            var ksResult = new KsAnswerOfString();
            // NotSupport ends processing before any slide is touched, so an unsupported key never
            // causes a COM call on the presentation.
            if (图表参数 == PptChartEnum.NotSupport) {
                ksResult.ErrInfo = "不支持的属性类型！";
                return ksResult;
            }

            //根据幻灯片数干掉不合法的
            int slidesCount = presentation.Slides.Count;
            // The requested slide number and the actual slide count are logged together, so a
            // rejection below can be traced from the log.
            log.Debug("考生作答指定的第" + SlideNum.ToString() + "个幻灯片,考生作答的幻灯片数量为：'" + slidesCount + "'");
            // SlideNum is used as a 1-based index into Slides, so it must not exceed the count.
            // For example, SlideNum 4 against 3 slides is rejected here instead of failing inside
            // the COM indexer.
            if (slidesCount < SlideNum) {
                ksResult.ErrInfo = $"考生幻灯片个数小于指定的参数！";
                return ksResult;
            }
            //根据幻灯片数干掉不合法的
            MSPowerPoint.Slide slide = presentation.Slides[SlideNum];
            //获取形状数
            int shapeCount = slide.Shapes.Count;
            // The shape count logged here is the total of all shapes on the slide, of every kind,
            // not only charts.
            log.Debug("考生作答指定的第" + SlideNum.ToString() + "个幻灯片的图形数量为：'" + shapeCount.ToString() + "'");
            // This is only a coarse bound, because ChartNum counts charts while shapeCount counts
            // all shapes. A slide with 5 shapes but only 1 chart passes this check for ChartNum 3,
            // and is then rejected by the search loop falling through to the final error.
            if (ChartNum > shapeCount) {
                ksResult.ErrInfo = $"未在指定的位置找到Chart！";
                log.Debug(ksResult.ErrInfo);
                return ksResult;
            }

            //执行特殊处理获得chart
            if (图表参数 == PptChartEnum.ChartCount) {
                int ChartCount = 0;
                // Shapes is 1-based, so the loop runs from 1 to shapeCount inclusive.
                for (int i = 1; i <= shapeCount; i++) {
                    // HasChart is a tri-state value, so it is compared against msoTrue rather than
                    // used as a bool.
                    if (slide.Shapes[i].HasChart == MsoTriState.msoTrue)
                        ChartCount++;
                }
                // The count is always returned as text, including "0" when the slide has no
                // charts.
                ksResult.KsAnswerTxt = ChartCount.ToString();
                return ksResult;
            }
            //有目标的处理逻辑
            else {
                // chartCount is the ordinal of the current chart among chart-holding shapes only.
                // For shapes [text, chart, picture, chart] and ChartNum 2, it reaches 2 at shape
                // index 4, which is the chart that gets inspected.
                int chartCount = 0;
                for (int i = 1; i <= shapeCount; i++) {
                    if (slide.Shapes[i].HasChart == MsoTriState.msoTrue) {
                        chartCount++;
                        // Only the ChartNum-th chart is inspected; every branch below ends in a
                        // return, so later charts are never visited.
                        if (ChartNum == chartCount) {
                            //获得chart
                            MSPowerPoint.Chart chart = slide.Shapes[i].Chart;
                            if (图表参数 == PptChartEnum.HasChart) {
                                // Reaching this point already proves a chart exists at the
                                // requested ordinal, so the answer is fixed at "true".
                                ksResult.KsAnswerTxt = "true";
                            }
                            else if (图表参数 == PptChartEnum.ChartType) {
                                // Enum-typed COM properties are returned by their ToString form,
                                // so answers are compared as enum names or numbers rather than
                                // localized text.
                                ksResult.KsAnswerTxt = chart.ChartType.ToString();
                            }
                            else if (图表参数 == PptChartEnum.ChartStyle) {
                                ksResult.KsAnswerTxt = chart.ChartStyle.ToString();
                            }
                            else if (图表参数 == PptChartEnum.HasDataTable) {
                                ksResult.KsAnswerTxt = chart.HasDataTable.ToString();
                            }
                            else if (图表参数 == PptChartEnum.HasLegend) {
                                ksResult.KsAnswerTxt = chart.HasLegend.ToString();
                            }
                            else if (图表参数 == PptChartEnum.HasTitle) {
                                ksResult.KsAnswerTxt = chart.HasTitle.ToString();
                            }
                            else if (图表参数 == PptChartEnum.ChartTitle) {
                                // The title text is read only when HasTitle is set; otherwise the
                                // answer text is left unset and ErrInfo explains why.
                                if (chart.HasTitle) {
                                    ksResult.KsAnswerTxt = chart.ChartTitle.Text;
                                }
                                else {
                                    ksResult.ErrInfo = "未设置标题";
                                }
                            }
                            else if (图表参数 == PptChartEnum.ChartTitleOverlay) {
                                if (chart.HasTitle) {
                                    // The title counts as overlaying when its bottom edge, Top
                                    // plus Height, passes the plot area top. For example, title
                                    // top 10 and height 20 give a bottom of 30, so a plot top of
                                    // 25 yields "居中覆盖", while a plot top of 40 yields "图表上方".
                                    double heightTitle = chart.ChartTitle.Height;
                                    double topTitle = chart.ChartTitle.Top;
                                    double topplotArea = chart.PlotArea.Top;
                                    if (heightTitle + topTitle > topplotArea) {
                                        ksResult.KsAnswerTxt = "居中覆盖";
                                    }
                                    else {
                                        ksResult.KsAnswerTxt = "图表上方";
                                    }
                                }
                                else {
                                    ksResult.KsAnswerTxt = "无标题";
                                }
                                // The description is set for all three outcomes, including a chart
                                // without a title.
                                ksResult.KsAnswerDescription = "标题位置";
                            }
                            else if (图表参数 == PptChartEnum.HasPivotFields) {
                                ksResult.KsAnswerTxt = chart.HasPivotFields.ToString();
                            }
                            else if (图表参数 == PptChartEnum.HeightPercent) {
                                ksResult.KsAnswerTxt = chart.HeightPercent.ToString();
                            }
                            else if (图表参数 == PptChartEnum.GapDepth) {
                                ksResult.KsAnswerTxt = chart.GapDepth.ToString();
                            }
                            else if (图表参数 == PptChartEnum.ChartBackWall) {
                                // The back wall helper builds and returns its own answer object,
                                // so the local ksResult is discarded for this key.
                                return GetChartBackWallPropVals(chart);
                            }
                            //图表绘图区格式
                            else if (图表参数 == PptChartEnum.ChartPlotProps) {
                                // Plot area properties are likewise returned directly from the
                                // helper.
                                return GetChartPlotProps(chart);
                            }
                            //图表是否包含检索字符
                            else if (图表参数 == PptChartEnum.IsSeriesXValuesContainText)/*chart横轴值判断是否包含某字段*/
                            {
                                // Any exception inside this block, for example from the cast of
                                // XValues to Array or a COM error, is caught and turned into a
                                // "false" answer.
                                try {
                                    //1判断轴值数目,序列号起始从1开始
                                    if (chart.SeriesCollection(Type.Missing).Count < SeriesIndex) {
                                        ksResult.KsAnswerTxt = "false";
                                    }
                                    //2获取序列
                                    MSPowerPoint.Series series = chart.SeriesCollection(SeriesIndex);
                                    // The x-values seen so far are collected only for the debug
                                    // log, so a failed search can be checked against the actual
                                    // axis values.
                                    StringBuilder sbXValues = new StringBuilder();
                                    //3.循环显示参数
                                    foreach (object xv in (Array)series.XValues) {
                                        ScoringConst.JoinToString(sbXValues, xv.ToString());
                                        // The search is a case-sensitive substring match against
                                        // Find, and the first element that matches ends the search
                                        // with "true".
                                        if (xv != null && xv.ToString().Contains(Find)) {
                                            ksResult.KsAnswerTxt = "true";
                                            log.Debug("XSeries值为：" + sbXValues.ToString());
                                            return ksResult;
                                        }

                                    }
                                    // When no element matches, only the full value list is logged;
                                    // this branch does not assign the answer text in that case.
                                    log.Debug("XSeries值为：" + sbXValues.ToString());
                                }
                                catch (Exception ex) {
                                    ksResult.KsAnswerTxt = "false";
                                    log.Info(ex.Message);
                                }
                            }
                            //序列基本属性
                            else if (图表参数 == PptChartEnum.SeriesXValues || 图表参数 == PptChartEnum.SeriesValue || 图表参数 == PptChartEnum.MarkerStyle || 图表参数 == PptChartEnum.MarkerSize || 图表参数 == PptChartEnum.MarkerBackgroundColor || 图表参数 == PptChartEnum.ChartDataLabelValue || 图表参数 == PptChartEnum.SeriesChartType)
                            {
                                //1判断轴值数目,序列号起始从1开始
                                if (chart.SeriesCollection(Type.Missing).Count < SeriesIndex) {
                                    // A SeriesIndex beyond the number of series returns at once
                                    // with ErrInfo for every series-based key in this group.
                                    ksResult.ErrInfo = "没有设置轴值...";
                                    return ksResult;
                                }
                                //2获取序列
                                MSPowerPoint.Series series = chart.SeriesCollection(SeriesIndex);
                                // A null series does not produce ErrInfo; it only sets a
                                // description, and the answer text stays unset.
                                if (series != null) {
                                    if (图表参数 == PptChartEnum.SeriesValue) {
                                        //3获取序列值
                                        ksResult.KsAnswerTxt = GetSeriesValues(series);
                                    }
                                    else if (图表参数 == PptChartEnum.SeriesXValues) {
                                        //4获取系列
                                        ksResult.KsAnswerTxt = GetSeriesXValues(series);
                                    }
                                    else if (图表参数 == PptChartEnum.MarkerStyle) {
                                        //4获取系列
                                        ksResult.KsAnswerTxt = series.MarkerStyle.ToString();
                                    }
                                    else if (图表参数 == PptChartEnum.MarkerSize) {
                                        //4获取系列
                                        ksResult.KsAnswerTxt = series.MarkerSize.ToString();
                                    }
                                    else if (图表参数 == PptChartEnum.MarkerBackgroundColor) {
                                        //4获取系列
                                        ksResult.KsAnswerTxt = series.MarkerBackgroundColor.ToString();
                                    }
                                    else if (图表参数 == PptChartEnum.ChartDataLabelValue) {
                                        //4获取系列
                                        ksResult.KsAnswerTxt = "";
                                        // Each data label's text is joined with a trailing "|".
                                        // For example, labels "10" and "20" give "10|20|", and the
                                        // trailing separator is kept.
                                        if (series.HasDataLabels) {
                                            // DataLabels is indexed from 1 to its Count, and the
                                            // collection is fetched again on every pass of the
                                            // loop.
                                            for (int k = 1; k <= series.DataLabels(Type.Missing).Count; k++) {
                                                ksResult.KsAnswerTxt += series.DataLabels(k).Text + "|";
                                            }
                                        }
                                        else {
                                            // "#" marks a series without data labels, so the
                                            // answer text is never empty in that case.
                                            ksResult.KsAnswerTxt = "#";
                                            ksResult.KsAnswerDescription = "图表未设置数据标签";
                                        }
                                        // The literal "\r" within Find's text is a flag telling
                                        // this code to strip carriage returns from the joined
                                        // answer.
                                        if (Find.Contains("替换\\r")) {
                                            ksResult.KsAnswerTxt = ksResult.KsAnswerTxt.Replace("\r", "");
                                        }
                                        // In the same way, a "\n" flag within Find strips line
                                        // feeds, independently of the "\r" flag.
                                        if (Find.Contains("替换\\n")) {
                                            ksResult.KsAnswerTxt = ksResult.KsAnswerTxt.Replace("\n", "");
                                        }
                                    }
                                    else if (图表参数 == PptChartEnum.SeriesChartType) {
                                        //4获取系列
                                        ksResult.KsAnswerTxt = series.ChartType.ToString();
                                    }
                                }
                                else {
                                    ksResult.KsAnswerDescription = "没有查找到指定的目标轴。";
                                }
                            }
                            else if (图表参数 == PptChartEnum.ChartShapeText) {
                                // The text of each shape embedded in the chart is appended with a
                                // trailing "|".
                                ksResult.KsAnswerTxt = "";
                                for (int k = 1; k <= chart.Shapes.Count; k++) {
                                    // A shape without a text frame throws here and is skipped, so
                                    // only shapes that carry text add to the answer.
                                    try {
                                        ksResult.KsAnswerTxt += chart.Shapes[k].TextFrame.TextRange.Text + "|";
                                    }
                                    catch {
                                        continue;
                                    }
                                }
                                // Find equal to "1" widens the search to slide shapes that sit on
                                // top of the chart.
                                if (Find == "1") {
                                    //1.获取当前图形降纬为slide集合
                                    //获取图表属性
                                    double topChart = chart.Parent.Top;
                                    double leftChart = chart.Parent.Left;
                                    double widthChart = chart.PlotArea.Width;
                                    double heightChart = chart.PlotArea.Height;
                                    //遍历判断
                                    for (int k = 1; k <= slide.Shapes.Count; k++) {
                                        double topShape = slide.Shapes[k].Top;
                                        double leftShape = slide.Shapes[k].Left;
                                        // A shape qualifies only when its top-left corner lies
                                        // strictly inside the box. For example, with top 100, left
                                        // 50, width 300 and height 200, a shape at (150, 60) is
                                        // included, while one at top 100 or left 350 is not.
                                        if (topShape > topChart && topShape < topChart + heightChart && leftShape > leftChart && leftShape < leftChart + widthChart) {
                                            try {
                                                ksResult.KsAnswerTxt += slide.Shapes[k].TextFrame.TextRange.Text + "|";
                                            }
                                            catch {
                                                continue;
                                            }
                                        }
                                    }

                                }
                                // The same "\r" and "\n" flags in Find are applied to the combined
                                // chart and slide text.
                                if (Find.Contains("替换\\r")) {
                                    ksResult.KsAnswerTxt = ksResult.KsAnswerTxt.Replace("\r", "");
                                }
                                if (Find.Contains("替换\\n")) {
                                    ksResult.KsAnswerTxt = ksResult.KsAnswerTxt.Replace("\n", "");
                                }
                            }
                            else if (图表参数 == PptChartEnum.ChartShapeAttr) {
                                // Str collects one "|"-separated entry for each requested
                                // attribute of each shape.
                                string Str = "";
                                //1获取集合
                                List<MSPowerPoint.Shape> listShapes = new List<MSPowerPoint.Shape>();
                                for (int k = 1; k <= chart.Shapes.Count; k++) {
                                    listShapes.Add(chart.Shapes[k]);
                                }
                                // Define1 both switches on the inclusion of slide shapes inside
                                // the chart box and names the attributes to read.
                                if (base.Define1.Contains("包含幻灯片图形")) {
                                    //获取图表属性
                                    double topChart = chart.Parent.Top;
                                    double leftChart = chart.Parent.Left;
                                    double widthChart = chart.PlotArea.Width;
                                    double heightChart = chart.PlotArea.Height;
                                    //遍历判断
                                    for (int k = 1; k <= slide.Shapes.Count; k++) {
                                        double topShape = slide.Shapes[k].Top;
                                        double leftShape = slide.Shapes[k].Left;
                                        // The same strict top-left test against the parent
                                        // position and plot area size is used as for the chart
                                        // text.
                                        if (topShape > topChart && topShape < topChart + heightChart && leftShape > leftChart && leftShape < leftChart + widthChart) {
                                            listShapes.Add(slide.Shapes[k]);
                                        }
                                    }
                                }
                                //2循环判断
                                string Str获取命令 = base.Define1;
                                // Shapes inside the chart come first, followed by the slide shapes
                                // found over it, so entries in the answer keep that order.
                                foreach (MSPowerPoint.Shape eachShape in listShapes) {
                                    // When both the AutoShapeType and a style keyword are present
                                    // in Define1, each shape contributes two entries.
                                    if (Str获取命令.Contains("AutoShapeType")) {
                                        Str += string.Format("{0}|", eachShape.AutoShapeType);
                                    }

                                    //处理样式属性
                                    if (Str获取命令.Contains("形状效果") || Str获取命令.Contains("形状轮廓") || Str获取命令.Contains("形状填充")) {
                                        // The style lookup is delegated to
                                        // PptComUntils.FindShapeStyle with the whole Define1 text,
                                        // which decides which style parts to report.
                                        Str += PptComUntils.FindShapeStyle(eachShape, Str获取命令) + "|";
                                    }
                                }
                                // Trim removes separators from both ends, so the answer has no
                                // trailing "|", and no shapes yields an empty string.
                                ksResult.KsAnswerTxt = Str.Trim('|');
                            }
                            else if (图表参数 == PptChartEnum.ChartAreaLineColor) {
                                // The line color is returned as the numeric RGB value, not as a
                                // color name.
                                ksResult.KsAnswerTxt = chart.ChartArea.Format.Line.ForeColor.RGB.ToString();
                            }
                            else if (图表参数 == PptChartEnum.ChartGridlines) {
                                // Horizontal gridlines belong to the value axis and vertical ones
                                // to the category axis, which is why the format arguments
                                // alternate between the two axes.
                                MSPowerPoint.Axis categoryAxis = chart.Axes(MSPowerPoint.XlAxisType.xlCategory, MSPowerPoint.XlAxisGroup.xlPrimary);
                                MSPowerPoint.Axis valueAxis = chart.Axes(MSPowerPoint.XlAxisType.xlValue, MSPowerPoint.XlAxisGroup.xlPrimary);
                                // The answer always lists four labeled True/False flags in a fixed
                                // order, separated by "|".
                                ksResult.KsAnswerTxt = string.Format("主轴主要水平网格线_{0}|主轴主要垂直网格线_{1}|主轴次要水平网格线_{2}|主轴次要垂直网格线_{3}",
                                    valueAxis.HasMajorGridlines.ToString(), categoryAxis.HasMajorGridlines.ToString(),
                                    valueAxis.HasMinorGridlines.ToString(), categoryAxis.HasMinorGridlines.ToString());
                            }
                            else if (图表参数 == PptChartEnum.ChartAxis) {
                                // Here the variable named categoryAxis holds the value axis, and
                                // valueAxis holds the category axis.
                                MSPowerPoint.Axis categoryAxis = chart.Axes(MSPowerPoint.XlAxisType.xlValue, MSPowerPoint.XlAxisGroup.xlPrimary);
                                MSPowerPoint.Axis valueAxis = chart.Axes(MSPowerPoint.XlAxisType.xlCategory, MSPowerPoint.XlAxisGroup.xlPrimary);
                                // Convert.ToBoolean of a double is True for any nonzero size, so
                                // each axis is reported as present when its measured height or
                                // width is not zero.
                                ksResult.KsAnswerTxt = string.Format("主要横坐标轴_{0}|主要纵坐标轴_{1}", Convert.ToBoolean(valueAxis.Height).ToString(), Convert.ToBoolean(categoryAxis.Width).ToString());
                            }
                            else if (图表参数 == PptChartEnum.ChartAxisTitles) {
                                MSPowerPoint.Axis categoryAxis = chart.Axes(MSPowerPoint.XlAxisType.xlValue, MSPowerPoint.XlAxisGroup.xlPrimary);
                                MSPowerPoint.Axis valueAxis = chart.Axes(MSPowerPoint.XlAxisType.xlCategory, MSPowerPoint.XlAxisGroup.xlPrimary);
                                string Str主标题 = string.Empty;
                                // The title of the xlCategory axis, held in valueAxis, is taken
                                // first.
                                if (valueAxis.HasTitle) {
                                    Str主标题 = valueAxis.AxisTitle.Text;
                                }
                                if (categoryAxis.HasTitle) {
                                    // When both axes have titles, they are joined as category-axis
                                    // title, then ";", then value-axis title; an axis without a
                                    // title is skipped without adding a separator.
                                    Str主标题 = string.IsNullOrEmpty(Str主标题) ? categoryAxis.AxisTitle.Text : Str主标题 + ";" + categoryAxis.AxisTitle.Text;
                                }
                                ksResult.KsAnswerTxt = Str主标题;
                            }
                            else if (图表参数 == PptChartEnum.ChartAxisTickMarkSpacing) {
                                // Tick mark spacing is read from the primary category axis only.
                                MSPowerPoint.Axis categoryAxis = chart.Axes(MSPowerPoint.XlAxisType.xlCategory, MSPowerPoint.XlAxisGroup.xlPrimary);
                                ksResult.KsAnswerTxt = categoryAxis.TickMarkSpacing.ToString();
                            }
                            else if (图表参数 == PptChartEnum.ChartAnimationEffect || 图表参数 == PptChartEnum.TextLevelEffect) {
                                //判断是否有动画
                                if (slide.Shapes[i].AnimationSettings.Animate == MsoTriState.msoTrue) {
                                    if (图表参数 == PptChartEnum.ChartAnimationEffect) {
                                        ksResult.KsAnswerTxt = slide.Shapes[i].AnimationSettings.EntryEffect.ToString();
                                        ksResult.KsAnswerDescription = "动画效果名称";
                                    }
                                    else if (图表参数 == PptChartEnum.TextLevelEffect) {
                                        ksResult.KsAnswerTxt = slide.Shapes[i].AnimationSettings.TextLevelEffect.ToString();
                                    }
                                }
                                else {
                                    ksResult.ErrInfo = "未设置动画效果.";
                                }
                            }
                            else if (图表参数 == PptChartEnum.ChartSeriesPointsDataLabelStyle) {
                                // Convert.ToInt32 turns a null Define1 into 0 and throws on
                                // non-numeric text, which is not caught here.
                                int i获取格式 = Convert.ToInt32(Define1);
                                int 序列索引 = Convert.ToInt32(Define2);
                                // Define1 selects what to read, Define2 gives the series index and
                                // Define3 is passed through unchanged; the helper writes into
                                // ksResult.
                                GetSeriesPointDataLabelStyle(ksResult, chart, i获取格式, 序列索引, Define3);
                            }
                            else if (图表参数 == PptChartEnum.ChartSeriesName) {
                                // The series names are written into ksResult by the helper.
                                GetChartSeriesName(ksResult, chart);
                            }
                            else if (图表参数 == PptChartEnum.ChartLegendPosition) {
                                if (chart.HasLegend) {
                                    // The legend position is read only when a legend exists;
                                    // otherwise ErrInfo is set instead.
                                    ksResult.KsAnswerTxt = chart.Legend.Position.ToString();
                                    return ksResult;
                                }
                                else {
                                    ksResult.ErrInfo = "未设置图例";
                                    return ksResult;
                                }
                            }
                            else if (图表参数 == PptChartEnum.ChartAxisMinScale
                                || 图表参数 == PptChartEnum.ChartAxisMaxScale
                                || 图表参数 == PptChartEnum.ChartAxisMajorUnit
                                || 图表参数 == PptChartEnum.ChartAxisHasMajorGridlines
                                ||图表参数==PptChartEnum.FormatAxis
                                ) {
                                // All five axis keys share one helper, which receives the key to
                                // decide which axis property to read.
                                GetChartAxisProps(ksResult, 图表参数, chart);
                                return ksResult;
                            }
                            else if (图表参数 == PptChartEnum.FormatDataSeries) {
                                // Define1 selects which series property to read and Define2 is
                                // passed along; the series is chosen by SeriesIndex rather than by
                                // a Define value.
                                int 获取类型 = Convert.ToInt32(Define1);
                                GetChartSeriesProps(ksResult, chart, SeriesIndex, 获取类型, Define2);
                                return ksResult;
                            }
                            // Every branch above that does not return early ends here, so only the
                            // ChartNum-th chart is ever inspected.
                            return ksResult;
                        }
                    }
                }

            }
            // Reached when the slide holds fewer than ChartNum charts, including a slide that has
            // shapes but no charts at all.
            ksResult.ErrInfo = $"未找到指定的图表相关对象";
            return ksResult;


        }
    }
}
