/*
 * Reads a bar chart series' fill from an OpenXml spreadsheet package and turns its theme color
 * into display text, used as an answer. GetKsAnswer parses the requested property key into
 * ExcelChartsEnu and finds the sheet by name or by relationship id. It then takes the chart at the
 * 1-based FndChartIndex from that sheet's drawings, and the series at Find_SeriesIndex inside a 3D
 * or flat bar chart. For the solid theme-color key it reads the scheme color and any luminance
 * modulation or offset, then sends the raw values through TestExcelContentChange_xml, which maps
 * them to Chinese names that depend on the workbook's theme name. Most failures come back as
 * ErrInfo on the returned KsAnswerOfString; an input that is not a SpreadsheetDocument throws
 * instead.
 */
using System;
using System.Linq;
using TALVEVEX.DorsaLin.Log;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Wordprocessing;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using DF = DocumentFormat.OpenXml;
using X15 = DocumentFormat.OpenXml.Office2013.Excel;
using X14 = DocumentFormat.OpenXml.Office2010.Excel;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.OpenXml
{
    /// <summary>
    /// The workbook part and worksheet part are kept as fields. GetKsAnswer overwrites them on each
    /// call that gets past the key check, so an instance keeps the parts of the last document it
    /// read.
    /// </summary>
    public class ExcelParseParamOfChartsXml : AbstracExcelParseParamOfCharts
    {
        private Log.ILogger log = LoggerClient.GetLogger("ExcelParseParamOfChartsXml");
        /// <summary>
        /// 声明文档指针和sheet指针
        /// </summary>
        DF.Packaging.WorkbookPart wbPart = null;
        /// <summary>
        /// Set to the part behind the matched sheet's relationship id; its drawings part supplies
        /// the list of charts.
        /// </summary>
        WorksheetPart sp = null;

        /// <summary>
        /// obj must be a SpreadsheetDocument; the result is carried by KsAnswerTxt or ErrInfo of
        /// the returned string answer.
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            DF.Packaging.SpreadsheetDocument document = obj as DF.Packaging.SpreadsheetDocument;
            if (document == null)
            {
                // Any other object, null included, fails the as-cast and ends here with
                // IllegalMarkParamException.
                throw new IllegalMarkParamException("ExcelParseParamOfChartsXml", "不是要求的SpreadsheetDocument类型");
            }

            DorsaLin.MsOffice.FindParse.QuestPropKey.ExcelChartsEnu optypeenu = DorsaLin.MsOffice.FindParse.QuestPropKey.ExcelChartsEnu.NotSupport;
            try
            {
                // Parsing ignores case, so a lowercase key still matches. An unknown or null key
                // throws inside the try and falls back to NotSupport.
                optypeenu = (DorsaLin.MsOffice.FindParse.QuestPropKey.ExcelChartsEnu)Enum.Parse(typeof(DorsaLin.MsOffice.FindParse.QuestPropKey.ExcelChartsEnu), base.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                optypeenu = DorsaLin.MsOffice.FindParse.QuestPropKey.ExcelChartsEnu.NotSupport;
            }

            KsAnswerOfString KsAnswerRet = new KsAnswerOfString();
            // NotSupport returns an error text at once, before the document is touched.
            if (optypeenu == DorsaLin.MsOffice.FindParse.QuestPropKey.ExcelChartsEnu.NotSupport)
            {
                KsAnswerRet.ErrInfo = "不支持的属性类型！";
                return KsAnswerRet;
            }
            else
            {
                //获取Sheet
                wbPart = document.WorkbookPart;
                // The sheet is matched first by its exact display name, using case-sensitive
                // string equality.
                Sheet theSheet = wbPart.Workbook.Descendants<Sheet>().Where(s => (String)s.Name == this.SheetName).FirstOrDefault();
                if (theSheet == null)
                {
                    // As a fallback, the sheet's relationship id is compared with "rId" plus
                    // SheetNameAlias, so an alias of 2 matches the sheet whose id is rId2.
                    theSheet = wbPart.Workbook.Descendants<Sheet>().Where(s => (String)s.Id == "rId" + this.SheetNameAlias.ToString()).FirstOrDefault();
                    if (theSheet == null)
                    {
                        KsAnswerRet.ErrInfo = "不存在'" + this.SheetName + "'Sheet";
                        return KsAnswerRet;
                    }
                }
                // The relationship id is resolved to its part, which is cast to WorksheetPart; the
                // sheet's drawings and charts come from it.
                sp = (WorksheetPart)wbPart.GetPartById((String)theSheet.Id);

                // A sheet with no drawings part counts as having zero charts. For example, with
                // three charts, FndChartIndex 4 gives the not-found error and 3 passes.
                int indexChart = sp.DrawingsPart == null ? 0 : sp.DrawingsPart.ChartParts.Count<ChartPart>();
                if (indexChart < this.FndChartIndex)
                {
                    KsAnswerRet.ErrInfo = "没有找到第" + this.FndChartIndex + "个Chart";
                    return KsAnswerRet;
                }

                // FndChartIndex is 1-based, so 1 reads the first chart part in the drawings part's
                // list. Only the first Chart element in that part's chart space is used.
                ChartPart tChtPart = sp.DrawingsPart.ChartParts.ElementAtOrDefault(FndChartIndex - 1);
                DF.Drawing.Charts.Chart tChart = tChtPart.ChartSpace.Descendants<DF.Drawing.Charts.Chart>().FirstOrDefault();
                DF.Drawing.Charts.BarChartSeries tBarSeries = null;

                // A 3D bar chart is checked before a flat one. If a plot area holds both, the 3D
                // series wins. Find_SeriesIndex is 1-based, and 0 (not given) also picks the first
                // series. A 3D chart without that series leaves tBarSeries null, and no error text
                // is set.
                if (tChart.PlotArea.Descendants<DF.Drawing.Charts.Bar3DChart>().FirstOrDefault() != null)
                {
                    // An index past the last series yields null from ElementAtOrDefault, as 4 does
                    // on a chart with three series.
                    tBarSeries = tChart.PlotArea.Descendants<DF.Drawing.Charts.Bar3DChart>().FirstOrDefault().Descendants<DF.Drawing.Charts.BarChartSeries>().ElementAtOrDefault(Math.Max(this.Find_SeriesIndex, 1) - 1);
                }
                else if (tChart.PlotArea.Descendants<DF.Drawing.Charts.BarChart>().FirstOrDefault() != null)
                {
                    // The flat bar chart runs the same lookup twice, once to test and once to
                    // keep. Only this branch sets the missing-series text. A plot area with
                    // neither kind of bar chart leaves tBarSeries null with no error.
                    if (tChart.PlotArea.Descendants<DF.Drawing.Charts.BarChart>().FirstOrDefault().Descendants<DF.Drawing.Charts.BarChartSeries>().ElementAtOrDefault(Math.Max(this.Find_SeriesIndex, 1) - 1) != null)
                    {
                        tBarSeries = tChart.PlotArea.Descendants<DF.Drawing.Charts.BarChart>().FirstOrDefault().Descendants<DF.Drawing.Charts.BarChartSeries>().ElementAtOrDefault(Math.Max(this.Find_SeriesIndex, 1) - 1);
                    }
                    else
                    {
                        KsAnswerRet.ErrInfo = "未设置过图表系列格式";
                    }
                }

                //-------------底色是主题颜色
                if (optypeenu == DorsaLin.MsOffice.FindParse.QuestPropKey.ExcelChartsEnu.SeriesInteriorSolidThemeColor && tBarSeries != null)//PaitFillChangeType/FillType/SolidFill/SchemeColor
                {
                    // All four parts start empty, so a missing shade adds nothing to the final
                    // text.
                    String tColor = "";
                    String tSchemeCorlor = "";
                    String tLuminanceModulation = "";
                    String tLuminanceOffset = "";

                    // The three error texts tell apart a series with no shape properties, one
                    // without a solid fill and one whose fill is not a scheme color. They show
                    // Find_SeriesIndex as given, so 0 can appear even though the first series was
                    // read.
                    if (tBarSeries.ChartShapeProperties != null)
                    {
                        // Only the first solid fill found anywhere under the series shape
                        // properties is examined.
                        DF.Drawing.SolidFill tsolidFill = tBarSeries.ChartShapeProperties.Descendants<DF.Drawing.SolidFill>().FirstOrDefault();
                        if (tsolidFill != null)
                        {
                            if (tsolidFill.SchemeColor != null)
                            {
                                // tColor is the enum name lowercased to match the theme-name
                                // table, so Accent1 becomes accent1. tSchemeCorlor is the same
                                // value's underlying integer as text, for the second table.
                                tColor = tsolidFill.SchemeColor.Val.Value.ToString().ToLower();
                                tSchemeCorlor = Convert.ToInt32(tsolidFill.SchemeColor.Val.Value).ToString();

                                // A modulation without an offset is reported as darkening: 100
                                // minus the modulation in thousandths. For example, 75000 gives
                                // 100 - 75 = 25, which is 深色 25%. Integer division drops the
                                // remainder, so 74500 gives 100 - 74 = 26.
                                if (tsolidFill.SchemeColor.Descendants<DF.Drawing.LuminanceModulation>().FirstOrDefault() != null && tsolidFill.SchemeColor.Descendants<DF.Drawing.LuminanceOffset>().FirstOrDefault() == null)
                                {
                                    Int32 itemplateColor = tsolidFill.SchemeColor.Descendants<DF.Drawing.LuminanceModulation>().FirstOrDefault().Val.Value;
                                    itemplateColor = 100 - itemplateColor / 1000;
                                    tLuminanceModulation = "深色 " + itemplateColor.ToString() + "%";
                                }
                                else if (tsolidFill.SchemeColor.Descendants<DF.Drawing.LuminanceOffset>().FirstOrDefault() != null)
                                {
                                    // The offset is the lightening itself: a value of 40000 gives
                                    // 40, so the text reads "淡色 40%". When both elements exist,
                                    // only the offset is reported.
                                    Int32 itemplateColor = tsolidFill.SchemeColor.Descendants<DF.Drawing.LuminanceOffset>().FirstOrDefault().Val.Value;
                                    itemplateColor = itemplateColor / 1000;
                                    tLuminanceOffset = "淡色 " + itemplateColor.ToString() + "%";
                                }
                                // Both lookups return an empty string for values they do not list,
                                // so an unlisted color gives empty name parts rather than an
                                // exception.
                                tColor = TestExcelContentChange_xml("ThemeColorName1", wbPart, tColor);
                                tSchemeCorlor = TestExcelContentChange_xml("SchemeColorName2", wbPart, tSchemeCorlor);

                                // The answer reads scheme name, a space, theme color name, then a
                                // comma and the shade text, but only when a shade was found. For
                                // example, lookups giving 蓝色 and 强调文字颜色 1 with modulation 75000
                                // yield "蓝色 强调文字颜色 1,深色 25%". At most one of the two shade strings
                                // is set, so joining them never doubles.
                                KsAnswerRet.KsAnswerTxt = tSchemeCorlor.ToString() + " " + tColor + (!String.IsNullOrWhiteSpace(tLuminanceModulation + tLuminanceOffset) ? "," + tLuminanceModulation + tLuminanceOffset : "");
                            }
                            else
                            {
                                KsAnswerRet.ErrInfo = "第 " + this.Find_SeriesIndex + " 个数据系列的底纹颜色未设置成主题颜色";
                            }
                        }
                        else
                        {
                            KsAnswerRet.ErrInfo = "第 " + this.Find_SeriesIndex + " 个数据系列的底纹主题颜色未设置成纯色填充";
                        }
                    }
                    else
                    {
                        KsAnswerRet.ErrInfo = "未设置过第 " + this.Find_SeriesIndex + " 个数据系列的底纹的主题颜色";
                    }
                }

                return KsAnswerRet;
            }
        }

        /// <summary>
        /// Translates a raw color token to display text, with tTestSource picking the table.
        /// ThemeColorName1 maps theme color names and accepts both long and short forms, such as
        /// background1 and bg1. SchemeColorName2 maps the numbers 0 to 9 through a table chosen by
        /// the workbook's theme name. Any other source, or an unlisted value, gives an empty
        /// string.
        /// </summary>
        public string TestExcelContentChange_xml(string tTestSource, DF.Packaging.WorkbookPart wbPart, string tTestContent)
        {
            String tItemTestContent = "";
            switch (tTestSource)
            {
                // Matching is exact and case-sensitive, so the caller lowercases the token first.
                case "ThemeColorName1":
                    switch (tTestContent)
                    {
                        case "none":
                            tItemTestContent = "无";
                            break;
                        case "accent1":
                            tItemTestContent = "强调文字颜色 1";
                            break;
                        case "accent2":
                            tItemTestContent = "强调文字颜色 2";
                            break;
                        case "accent3":
                            tItemTestContent = "强调文字颜色 3";
                            break;
                        case "accent4":
                            tItemTestContent = "强调文字颜色 4";
                            break;
                        case "accent5":
                            tItemTestContent = "强调文字颜色 5";
                            break;
                        case "accent6":
                            tItemTestContent = "强调文字颜色 6";
                            break;
                        case "background1":
                        case "bg1":
                            tItemTestContent = "背景 1";
                            break;
                        case "background2":
                        case "bg2":
                            tItemTestContent = "背景 2";
                            break;
                        case "hyperlink":
                            tItemTestContent = "超链接颜色";
                            break;
                        case "followedHyperlink":
                            tItemTestContent = "已访问的超链接颜色";
                            break;
                        case "dark1":
                        case "dk1":
                            tItemTestContent = "深色主色 1";
                            break;
                        case "dark2":
                        case "dk2":
                            tItemTestContent = "深色主色 2";
                            break;
                        case "light1":
                        case "lt1":
                            tItemTestContent = "浅色主色 1";
                            break;
                        case "light2":
                        case "lt2":
                            tItemTestContent = "浅色主色 2";
                            break;
                        case "text1":
                        case "tx1":
                            tItemTestContent = "文本 1";
                            break;
                        case "text2":
                        case "tx2":
                            tItemTestContent = "文本 2";
                            break;
                    }
                    break;
                case "SchemeColorName2":
                    // The theme name is read from the workbook's theme part, so this branch needs
                    // that part and its Name to be present; ThemeColorName1 never touches wbPart.
                    switch (wbPart.ThemePart.Theme.Name.ToString())
                    {
                        case "Office 主题":
                            switch (tTestContent)
                            {
                                case "0":
                                    tItemTestContent = "白色";
                                    break;
                                case "1":
                                    tItemTestContent = "黑色";
                                    break;
                                case "2":
                                    tItemTestContent = "茶色";
                                    break;
                                case "3":
                                    tItemTestContent = "深蓝";
                                    break;
                                case "4":
                                    tItemTestContent = "蓝色";
                                    break;
                                case "5":
                                    tItemTestContent = "红色";
                                    break;
                                case "6":
                                    tItemTestContent = "橄榄色";
                                    break;
                                case "7":
                                    tItemTestContent = "紫色";
                                    break;
                                case "8":
                                    tItemTestContent = "水绿色";
                                    break;
                                case "9":
                                    tItemTestContent = "橙色";
                                    break;
                            }
                            break;
                        // This spelling maps to the same names as the plain one; it is needed
                        // because a name ending in two zero-width spaces is not equal to the plain
                        // string.
                        case "Office 主题\u200B\u200B"://关键，&#8203; U+200B
                            switch (tTestContent)
                            {
                                case "0":
                                    tItemTestContent = "白色";
                                    break;
                                case "1":
                                    tItemTestContent = "黑色";
                                    break;
                                case "2":
                                    tItemTestContent = "茶色";
                                    break;
                                case "3":
                                    tItemTestContent = "深蓝";
                                    break;
                                case "4":
                                    tItemTestContent = "蓝色";
                                    break;
                                case "5":
                                    tItemTestContent = "红色";
                                    break;
                                case "6":
                                    tItemTestContent = "橄榄色";
                                    break;
                                case "7":
                                    tItemTestContent = "紫色";
                                    break;
                                case "8":
                                    tItemTestContent = "水绿色";
                                    break;
                                case "9":
                                    tItemTestContent = "橙色";
                                    break;
                            }
                            break;
                        // Any other theme name gives ordinal column names instead of color names:
                        // 0 gives 第一列, and so on up to 9, which gives 第十列.
                        default:
                            switch (tTestContent)
                            {
                                case "0":
                                    tItemTestContent = "第一列";
                                    break;
                                case "1":
                                    tItemTestContent = "第二列";
                                    break;
                                case "2":
                                    tItemTestContent = "第三列";
                                    break;
                                case "3":
                                    tItemTestContent = "第四列";
                                    break;
                                case "4":
                                    tItemTestContent = "第五列";
                                    break;
                                case "5":
                                    tItemTestContent = "第六列";
                                    break;
                                case "6":
                                    tItemTestContent = "第七列";
                                    break;
                                case "7":
                                    tItemTestContent = "第八列";
                                    break;
                                case "8":
                                    tItemTestContent = "第九列";
                                    break;
                                case "9":
                                    tItemTestContent = "第十列";
                                    break;
                            }
                            break;
                    }
                    break;
            }
            // Still "" when neither the source nor the value matched a case.
            return tItemTestContent;
        }



    }
}
