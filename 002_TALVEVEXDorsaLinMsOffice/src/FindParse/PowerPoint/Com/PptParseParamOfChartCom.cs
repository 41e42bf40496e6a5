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
            var ppt看转成PresentationPpt = obj as MSPowerPoint._Presentation;
            if (ppt看转成PresentationPpt == null) throw new IllegalMarkParamException("PptParseParamOfSmartArtCom", "不是要求的MSPowerPoint._Presentation类型！");
            //获取枚举
            PptChartEnum 图表参数;
            // PropKey is matched to the enum ignoring case. Any name that does not match becomes
            // NotSupport instead of throwing.
            try {
                图表参数 = (PptChartEnum)Enum.Parse(typeof(PptChartEnum), OpvbKey.PropKey, true);
            }
            catch (System.Exception) {

                图表参数 = PptChartEnum.NotSupport;
            }
            ////定义返回答案对象
            var ksaPpt看返回值 = new KsAnswerOfString();
            if (图表参数 == PptChartEnum.NotSupport) {
                ksaPpt看返回值.ErrInfo = "不支持的属性类型！";
                return ksaPpt看返回值;
            }

            //根据幻灯片数干掉不合法的
            int slidesCount = ppt看转成PresentationPpt.Slides.Count;
            log.Debug("考生作答指定的第" + SlideNum.ToString() + "个幻灯片,考生作答的幻灯片数量为：'" + slidesCount + "'");
            // SlideNum is used as a 1-based index into Slides, so it equals at most the count.
            if (slidesCount < SlideNum) {
                ksaPpt看返回值.ErrInfo = $"考生幻灯片个数小于指定的参数！";
                return ksaPpt看返回值;
            }
            //根据幻灯片数干掉不合法的
            MSPowerPoint.Slide slid绕最后一个Slide = ppt看转成PresentationPpt.Slides[SlideNum];
            //获取形状数
            int shapeCount = slid绕最后一个Slide.Shapes.Count;
            log.Debug("考生作答指定的第" + SlideNum.ToString() + "个幻灯片的图形数量为：'" + shapeCount.ToString() + "'");
            // ChartNum counts charts only, but it is checked against the count of all shapes,
            // since the chart count cannot exceed it. A value that passes here can still find no
            // matching chart and fall through to the error at the end.
            if (ChartNum > shapeCount) {
                ksaPpt看返回值.ErrInfo = $"未在指定的位置找到Chart！";
                log.Debug(ksaPpt看返回值.ErrInfo);
                return ksaPpt看返回值;
            }

            //执行特殊处理获得chart
            if (图表参数 == PptChartEnum.ChartCount) {
                // ChartCount ignores ChartNum and answers with the number of chart shapes on the
                // slide, which may be 0.
                int ChartCount = 0;
                for (int i = 1; i <= shapeCount; i++) {
                    if (slid绕最后一个Slide.Shapes[i].HasChart == MsoTriState.msoTrue)
                        ChartCount++;
                }
                ksaPpt看返回值.KsAnswerTxt = ChartCount.ToString();
                return ksaPpt看返回值;
            }
            //有目标的处理逻辑
            else {
                // Charts are numbered from 1 in shape order, skipping shapes without a chart. For
                // example, with shapes [text, chart, picture, chart], ChartNum 2 selects the
                // fourth shape.
                int chartCount = 0;
                for (int i = 1; i <= shapeCount; i++) {
                    if (slid绕最后一个Slide.Shapes[i].HasChart == MsoTriState.msoTrue) {
                        chartCount++;
                        // Only the first shape whose running chart count equals ChartNum is read.
                        // Every branch below returns from inside the loop, so later shapes are
                        // never visited.
                        if (ChartNum == chartCount) {
                            //获得chart
                            MSPowerPoint.Chart chart看类型 = slid绕最后一个Slide.Shapes[i].Chart;
                            if (图表参数 == PptChartEnum.HasChart) {
                                ksaPpt看返回值.KsAnswerTxt = "true";
                            }
                            else if (图表参数 == PptChartEnum.ChartType) {
                                ksaPpt看返回值.KsAnswerTxt = chart看类型.ChartType.ToString();
                            }
                            else if (图表参数 == PptChartEnum.ChartStyle) {
                                ksaPpt看返回值.KsAnswerTxt = chart看类型.ChartStyle.ToString();
                            }
                            else if (图表参数 == PptChartEnum.HasDataTable) {
                                ksaPpt看返回值.KsAnswerTxt = chart看类型.HasDataTable.ToString();
                            }
                            else if (图表参数 == PptChartEnum.HasLegend) {
                                ksaPpt看返回值.KsAnswerTxt = chart看类型.HasLegend.ToString();
                            }
                            else if (图表参数 == PptChartEnum.HasTitle) {
                                ksaPpt看返回值.KsAnswerTxt = chart看类型.HasTitle.ToString();
                            }
                            else if (图表参数 == PptChartEnum.ChartTitle) {
                                if (chart看类型.HasTitle) {
                                    ksaPpt看返回值.KsAnswerTxt = chart看类型.ChartTitle.Text;
                                }
                                else {
                                    ksaPpt看返回值.ErrInfo = "未设置标题";
                                }
                            }
                            else if (图表参数 == PptChartEnum.ChartTitleOverlay) {
                                if (chart看类型.HasTitle) {
                                    double heightTitle = chart看类型.ChartTitle.Height;
                                    double topTitle = chart看类型.ChartTitle.Top;
                                    double topplotArea = chart看类型.PlotArea.Top;
                                    // The title counts as overlaying when its bottom edge (Top +
                                    // Height) falls below the plot area's top. For example, a
                                    // title at Top 10 with Height 30 overlays a plot area whose
                                    // Top is 35, but not one whose Top is 45.
                                    if (heightTitle + topTitle > topplotArea) {
                                        ksaPpt看返回值.KsAnswerTxt = "居中覆盖";
                                    }
                                    else {
                                        ksaPpt看返回值.KsAnswerTxt = "图表上方";
                                    }
                                }
                                else {
                                    ksaPpt看返回值.KsAnswerTxt = "无标题";
                                }
                                // The description is set for all three outcomes, including the
                                // no-title case, so the caller always sees what the text refers
                                // to.
                                ksaPpt看返回值.KsAnswerDescription = "标题位置";
                            }
                            else if (图表参数 == PptChartEnum.HasPivotFields) {
                                ksaPpt看返回值.KsAnswerTxt = chart看类型.HasPivotFields.ToString();
                            }
                            else if (图表参数 == PptChartEnum.HeightPercent) {
                                ksaPpt看返回值.KsAnswerTxt = chart看类型.HeightPercent.ToString();
                            }
                            else if (图表参数 == PptChartEnum.GapDepth) {
                                ksaPpt看返回值.KsAnswerTxt = chart看类型.GapDepth.ToString();
                            }
                            else if (图表参数 == PptChartEnum.ChartBackWall) {
                                return GetChartBackWallPropVals(chart看类型);
                            }
                            //图表绘图区格式
                            else if (图表参数 == PptChartEnum.ChartPlotProps) {
                                return GetChartPlotProps(chart看类型);
                            }
                            //图表是否包含检索字符
                            else if (图表参数 == PptChartEnum.IsSeriesXValuesContainText)/*chart横轴值判断是否包含某字段*/
                            {
                                try {
                                    //1判断轴值数目,序列号起始从1开始
                                    if (chart看类型.SeriesCollection(Type.Missing).Count < SeriesIndex) {
                                        ksaPpt看返回值.KsAnswerTxt = "false";
                                    }
                                    //2获取序列
                                    MSPowerPoint.Series ppt看这个序列项 = chart看类型.SeriesCollection(SeriesIndex);
                                    StringBuilder sb看Str = new StringBuilder();
                                    //3.循环显示参数
                                    foreach (object xv in (Array)ppt看这个序列项.XValues) {
                                        ScoringConst.JoinToString(sb看Str, xv.ToString());
                                        if (xv != null && xv.ToString().Contains(Find)) {
                                            ksaPpt看返回值.KsAnswerTxt = "true";
                                            log.Debug("XSeries值为：" + sb看Str.ToString());
                                            return ksaPpt看返回值;
                                        }

                                    }
                                    log.Debug("XSeries值为：" + sb看Str.ToString());
                                }
                                catch (Exception ex) {
                                    ksaPpt看返回值.KsAnswerTxt = "false";
                                    log.Info(ex.Message);
                                }
                            }
                            //序列基本属性
                            else if (图表参数 == PptChartEnum.SeriesXValues || 图表参数 == PptChartEnum.SeriesValue || 图表参数 == PptChartEnum.MarkerStyle || 图表参数 == PptChartEnum.MarkerSize || 图表参数 == PptChartEnum.MarkerBackgroundColor || 图表参数 == PptChartEnum.ChartDataLabelValue || 图表参数 == PptChartEnum.SeriesChartType)
                            {
                                //1判断轴值数目,序列号起始从1开始
                                if (chart看类型.SeriesCollection(Type.Missing).Count < SeriesIndex) {
                                    ksaPpt看返回值.ErrInfo = "没有设置轴值...";
                                    return ksaPpt看返回值;
                                }
                                //2获取序列
                                MSPowerPoint.Series ppt看这个序列项 = chart看类型.SeriesCollection(SeriesIndex);
                                if (ppt看这个序列项 != null) {
                                    if (图表参数 == PptChartEnum.SeriesValue) {
                                        //3获取序列值
                                        ksaPpt看返回值.KsAnswerTxt = GetSeriesValues(ppt看这个序列项);
                                    }
                                    else if (图表参数 == PptChartEnum.SeriesXValues) {
                                        //4获取系列
                                        ksaPpt看返回值.KsAnswerTxt = GetSeriesXValues(ppt看这个序列项);
                                    }
                                    else if (图表参数 == PptChartEnum.MarkerStyle) {
                                        //4获取系列
                                        ksaPpt看返回值.KsAnswerTxt = ppt看这个序列项.MarkerStyle.ToString();
                                    }
                                    else if (图表参数 == PptChartEnum.MarkerSize) {
                                        //4获取系列
                                        ksaPpt看返回值.KsAnswerTxt = ppt看这个序列项.MarkerSize.ToString();
                                    }
                                    else if (图表参数 == PptChartEnum.MarkerBackgroundColor) {
                                        //4获取系列
                                        ksaPpt看返回值.KsAnswerTxt = ppt看这个序列项.MarkerBackgroundColor.ToString();
                                    }
                                    else if (图表参数 == PptChartEnum.ChartDataLabelValue) {
                                        //4获取系列
                                        ksaPpt看返回值.KsAnswerTxt = "";
                                        if (ppt看这个序列项.HasDataLabels) {
                                            // Data labels are read by a 1-based index up to their
                                            // count. Each label text is followed by "|", so the
                                            // answer always ends with a separator, even for the
                                            // last label.
                                            for (int k = 1; k <= ppt看这个序列项.DataLabels(Type.Missing).Count; k++) {
                                                ksaPpt看返回值.KsAnswerTxt += ppt看这个序列项.DataLabels(k).Text + "|";
                                            }
                                        }
                                        else {
                                            // "#" marks a series without data labels, so it can be
                                            // told apart from labels that are empty.
                                            ksaPpt看返回值.KsAnswerTxt = "#";
                                            ksaPpt看返回值.KsAnswerDescription = "图表未设置数据标签";
                                        }
                                        // Find holds option words rather than a search text here.
                                        // Its literal text containing a backslash and r, or a
                                        // backslash and n, asks for carriage returns or line feeds
                                        // to be removed before the answer is compared.
                                        if (Find.Contains("替换\\r")) {
                                            ksaPpt看返回值.KsAnswerTxt = ksaPpt看返回值.KsAnswerTxt.Replace("\r", "");
                                        }
                                        if (Find.Contains("替换\\n")) {
                                            ksaPpt看返回值.KsAnswerTxt = ksaPpt看返回值.KsAnswerTxt.Replace("\n", "");
                                        }
                                    }
                                    else if (图表参数 == PptChartEnum.SeriesChartType) {
                                        //4获取系列
                                        ksaPpt看返回值.KsAnswerTxt = ppt看这个序列项.ChartType.ToString();
                                    }
                                }
                                else {
                                    ksaPpt看返回值.KsAnswerDescription = "没有查找到指定的目标轴。";
                                }
                            }
                            else if (图表参数 == PptChartEnum.ChartShapeText) {
                                ksaPpt看返回值.KsAnswerTxt = "";
                                for (int k = 1; k <= chart看类型.Shapes.Count; k++) {
                                    // A shape inside the chart that has no text frame throws on
                                    // access. It is skipped so that the other shapes are still
                                    // collected.
                                    try {
                                        ksaPpt看返回值.KsAnswerTxt += chart看类型.Shapes[k].TextFrame.TextRange.Text + "|";
                                    }
                                    catch {
                                        continue;
                                    }
                                }
                                // Find "1" also collects the text of slide shapes whose top-left
                                // corner lies strictly inside a box. The box starts at the chart
                                // shape's position and takes the plot area's width and height.
                                // Because the chart shape itself sits exactly on that corner, the
                                // strict comparisons leave it out.
                                if (Find == "1") {
                                    //1.获取当前图形降纬为slide集合
                                    //获取图表属性
                                    double topChart = chart看类型.Parent.Top;
                                    double leftChart = chart看类型.Parent.Left;
                                    double widthChart = chart看类型.PlotArea.Width;
                                    double heightChart = chart看类型.PlotArea.Height;
                                    //遍历判断
                                    for (int k = 1; k <= slid绕最后一个Slide.Shapes.Count; k++) {
                                        double topShape = slid绕最后一个Slide.Shapes[k].Top;
                                        double leftShape = slid绕最后一个Slide.Shapes[k].Left;
                                        // The check uses only the shape's top-left point, so a
                                        // shape that starts inside the box counts even if it
                                        // reaches beyond it.
                                        if (topShape > topChart && topShape < topChart + heightChart && leftShape > leftChart && leftShape < leftChart + widthChart) {
                                            try {
                                                ksaPpt看返回值.KsAnswerTxt += slid绕最后一个Slide.Shapes[k].TextFrame.TextRange.Text + "|";
                                            }
                                            catch {
                                                continue;
                                            }
                                        }
                                    }

                                }
                                if (Find.Contains("替换\\r")) {
                                    ksaPpt看返回值.KsAnswerTxt = ksaPpt看返回值.KsAnswerTxt.Replace("\r", "");
                                }
                                if (Find.Contains("替换\\n")) {
                                    ksaPpt看返回值.KsAnswerTxt = ksaPpt看返回值.KsAnswerTxt.Replace("\n", "");
                                }
                            }
                            else if (图表参数 == PptChartEnum.ChartShapeAttr) {
                                string Str = "";
                                //1获取集合
                                List<MSPowerPoint.Shape> listShapes = new List<MSPowerPoint.Shape>();
                                for (int k = 1; k <= chart看类型.Shapes.Count; k++) {
                                    listShapes.Add(chart看类型.Shapes[k]);
                                }
                                // The same top-left-inside-box rule as for the shape text adds
                                // slide shapes to the shapes inside the chart, but only when
                                // Define1 names them.
                                if (base.Define1.Contains("包含幻灯片图形")) {
                                    //获取图表属性
                                    double topChart = chart看类型.Parent.Top;
                                    double leftChart = chart看类型.Parent.Left;
                                    double widthChart = chart看类型.PlotArea.Width;
                                    double heightChart = chart看类型.PlotArea.Height;
                                    //遍历判断
                                    for (int k = 1; k <= slid绕最后一个Slide.Shapes.Count; k++) {
                                        double topShape = slid绕最后一个Slide.Shapes[k].Top;
                                        double leftShape = slid绕最后一个Slide.Shapes[k].Left;
                                        if (topShape > topChart && topShape < topChart + heightChart && leftShape > leftChart && leftShape < leftChart + widthChart) {
                                            listShapes.Add(slid绕最后一个Slide.Shapes[k]);
                                        }
                                    }
                                }
                                //2循环判断
                                string Str获取命令 = base.Define1;
                                foreach (MSPowerPoint.Shape ppt看每一个形状 in listShapes) {
                                    if (Str获取命令.Contains("AutoShapeType")) {
                                        Str += string.Format("{0}|", ppt看每一个形状.AutoShapeType);
                                    }

                                    //处理样式属性
                                    if (Str获取命令.Contains("形状效果") || Str获取命令.Contains("形状轮廓") || Str获取命令.Contains("形状填充")) {
                                        Str += PptComUntils.FindShapeStyle(ppt看每一个形状, Str获取命令) + "|";
                                    }
                                }
                                // The trailing separator is trimmed here, whereas the shape-text
                                // and data-label answers keep it.
                                ksaPpt看返回值.KsAnswerTxt = Str.Trim('|');
                            }
                            else if (图表参数 == PptChartEnum.ChartAreaLineColor) {
                                ksaPpt看返回值.KsAnswerTxt = chart看类型.ChartArea.Format.Line.ForeColor.RGB.ToString();
                            }
                            else if (图表参数 == PptChartEnum.ChartGridlines) {
                                // A gridline runs across its axis, so the value axis supplies the
                                // horizontal gridlines and the category axis the vertical ones.
                                // This is why the format arguments are taken from the two axes
                                // crosswise.
                                MSPowerPoint.Axis ppt看主轴 = chart看类型.Axes(MSPowerPoint.XlAxisType.xlCategory, MSPowerPoint.XlAxisGroup.xlPrimary);
                                MSPowerPoint.Axis ppt看次轴 = chart看类型.Axes(MSPowerPoint.XlAxisType.xlValue, MSPowerPoint.XlAxisGroup.xlPrimary);
                                ksaPpt看返回值.KsAnswerTxt = string.Format("主轴主要水平网格线_{0}|主轴主要垂直网格线_{1}|主轴次要水平网格线_{2}|主轴次要垂直网格线_{3}",
                                    ppt看次轴.HasMajorGridlines.ToString(), ppt看主轴.HasMajorGridlines.ToString(),
                                    ppt看次轴.HasMinorGridlines.ToString(), ppt看主轴.HasMinorGridlines.ToString());
                            }
                            else if (图表参数 == PptChartEnum.ChartAxis) {
                                MSPowerPoint.Axis ppt看主轴 = chart看类型.Axes(MSPowerPoint.XlAxisType.xlValue, MSPowerPoint.XlAxisGroup.xlPrimary);
                                MSPowerPoint.Axis ppt看次轴 = chart看类型.Axes(MSPowerPoint.XlAxisType.xlCategory, MSPowerPoint.XlAxisGroup.xlPrimary);
                                // An axis height or width is turned into true when it is nonzero,
                                // and that is reported as whether the axis is shown. The category
                                // axis uses its height and the value axis its width.
                                ksaPpt看返回值.KsAnswerTxt = string.Format("主要横坐标轴_{0}|主要纵坐标轴_{1}", Convert.ToBoolean(ppt看次轴.Height).ToString(), Convert.ToBoolean(ppt看主轴.Width).ToString());
                            }
                            else if (图表参数 == PptChartEnum.ChartAxisTitles) {
                                MSPowerPoint.Axis ppt看主轴 = chart看类型.Axes(MSPowerPoint.XlAxisType.xlValue, MSPowerPoint.XlAxisGroup.xlPrimary);
                                MSPowerPoint.Axis ppt看次轴 = chart看类型.Axes(MSPowerPoint.XlAxisType.xlCategory, MSPowerPoint.XlAxisGroup.xlPrimary);
                                string Str主标题 = string.Empty;
                                if (ppt看次轴.HasTitle) {
                                    Str主标题 = ppt看次轴.AxisTitle.Text;
                                }
                                if (ppt看主轴.HasTitle) {
                                    // The category axis title comes first. When both titles exist
                                    // they are joined with ";", for example "Month;Sales".
                                    Str主标题 = string.IsNullOrEmpty(Str主标题) ? ppt看主轴.AxisTitle.Text : Str主标题 + ";" + ppt看主轴.AxisTitle.Text;
                                }
                                ksaPpt看返回值.KsAnswerTxt = Str主标题;
                            }
                            else if (图表参数 == PptChartEnum.ChartAxisTickMarkSpacing) {
                                MSPowerPoint.Axis ppt看主轴 = chart看类型.Axes(MSPowerPoint.XlAxisType.xlCategory, MSPowerPoint.XlAxisGroup.xlPrimary);
                                ksaPpt看返回值.KsAnswerTxt = ppt看主轴.TickMarkSpacing.ToString();
                            }
                            else if (图表参数 == PptChartEnum.ChartAnimationEffect || 图表参数 == PptChartEnum.TextLevelEffect) {
                                //判断是否有动画
                                if (slid绕最后一个Slide.Shapes[i].AnimationSettings.Animate == MsoTriState.msoTrue) {
                                    if (图表参数 == PptChartEnum.ChartAnimationEffect) {
                                        ksaPpt看返回值.KsAnswerTxt = slid绕最后一个Slide.Shapes[i].AnimationSettings.EntryEffect.ToString();
                                        ksaPpt看返回值.KsAnswerDescription = "动画效果名称";
                                    }
                                    else if (图表参数 == PptChartEnum.TextLevelEffect) {
                                        ksaPpt看返回值.KsAnswerTxt = slid绕最后一个Slide.Shapes[i].AnimationSettings.TextLevelEffect.ToString();
                                    }
                                }
                                else {
                                    ksaPpt看返回值.ErrInfo = "未设置动画效果.";
                                }
                            }
                            else if (图表参数 == PptChartEnum.ChartSeriesPointsDataLabelStyle) {
                                // Define1 and Define2 must be integer text. Convert.ToInt32 throws
                                // on other text, and that exception leaves this method.
                                int i获取格式 = Convert.ToInt32(Define1);
                                int 序列索引 = Convert.ToInt32(Define2);
                                GetSeriesPointDataLabelStyle(ksaPpt看返回值, chart看类型, i获取格式, 序列索引, Define3);
                            }
                            else if (图表参数 == PptChartEnum.ChartSeriesName) {
                                GetChartSeriesName(ksaPpt看返回值, chart看类型);
                            }
                            else if (图表参数 == PptChartEnum.ChartLegendPosition) {
                                // The legend is only read when HasLegend is set, because the
                                // legend object cannot be used while it is hidden.
                                if (chart看类型.HasLegend) {
                                    ksaPpt看返回值.KsAnswerTxt = chart看类型.Legend.Position.ToString();
                                    return ksaPpt看返回值;
                                }
                                else {
                                    ksaPpt看返回值.ErrInfo = "未设置图例";
                                    return ksaPpt看返回值;
                                }
                            }
                            else if (图表参数 == PptChartEnum.ChartAxisMinScale
                                || 图表参数 == PptChartEnum.ChartAxisMaxScale
                                || 图表参数 == PptChartEnum.ChartAxisMajorUnit
                                || 图表参数 == PptChartEnum.ChartAxisHasMajorGridlines
                                ||图表参数==PptChartEnum.FormatAxis
                                ) {
                                GetChartAxisProps(ksaPpt看返回值, 图表参数, chart看类型);
                                return ksaPpt看返回值;
                            }
                            else if (图表参数 == PptChartEnum.FormatDataSeries) {
                                int 获取类型 = Convert.ToInt32(Define1);
                                GetChartSeriesProps(ksaPpt看返回值, chart看类型, SeriesIndex, 获取类型, Define2);
                                return ksaPpt看返回值;
                            }
                            // Options that have no branch above also end here, returning an answer
                            // with neither text nor error set.
                            return ksaPpt看返回值;
                        }
                    }
                }

            }
            // This is reached only when fewer than ChartNum shapes hold a chart.
            ksaPpt看返回值.ErrInfo = $"未找到指定的图表相关对象";
            return ksaPpt看返回值;


        }
    }
}
