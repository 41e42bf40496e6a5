/*
 * Builds a pipe-separated text description of an Excel chart's 3-D format settings, reading only
 * the properties that the inherited Define1 string asks for by keyword. GetChartObject turns the
 * COM chart into a dynamic object and passes a chart name back through chartString. The code
 * appends each selected property as "label:value|". If any read throws, the whole partial result
 * is replaced by one failure message naming the chart.
 */
using System;
using System.Linq;
using Office = Microsoft.Office.Interop.Excel;

//添加引用System.Drawing
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com
{
    /// <summary>
    /// Excel解析参数类型中的图表组对象
    /// </summary>
    public partial class ExcelParseParamOfCharts : AbstracExcelParseParamOfCharts
    {
        /// <summary>
        /// 获取当前应用的图表其他属性
        /// </summary>
        /// <param name="chartObj"></param>
        /// <returns></returns>
        private String GetChartFormat(Office.Chart chartObj)
        {
            //记录公式失败的图表名称
            string chartString = "";
            // Whatever GetChartObject leaves in chartString, which is passed by ref, is the name
            // the failure message reports.
            dynamic chartObject = GetChartObject(chartObj, ref chartString);
            // This empty string is returned if chartObject is null or if no keyword in Define1
            // matches.
            string strChartFormat = "";

            if (chartObject != null)
            {
                try
                {
                    #region 三维格式

                    // Each test is a plain substring check and runs on its own. If Define1
                    // contains both bevel keywords and the width keyword, both the top and the
                    // bottom widths are appended.
                    if (base.Define1.Contains("三维格式"))
                    {
                        if (base.Define1.Contains("顶部棱台"))
                        {
                            if (base.Define1.Contains("类型"))
                            {
                                // The cast to MsoBevelType makes ToString give the enum member
                                // name instead of a bare number.
                                strChartFormat += string.Format("顶部棱台类型:{0}|", ((Microsoft.Office.Core.MsoBevelType)chartObject.Format.ThreeD.BevelTopType).ToString());
                            }

                            if (base.Define1.Contains("宽度"))
                            {
                                strChartFormat += string.Format("顶部棱台宽度:{0}|", chartObject.Format.ThreeD.BevelTopInset.ToString());
                            }

                            if (base.Define1.Contains("高度"))
                            {
                                strChartFormat += string.Format("顶部棱台高度:{0}|", chartObject.Format.ThreeD.BevelTopDepth.ToString());
                            }
                        }

                        if (base.Define1.Contains("底部棱台"))
                        {
                            if (base.Define1.Contains("类型"))
                            {
                                strChartFormat += string.Format("底部棱台类型:{0}|", ((Microsoft.Office.Core.MsoBevelType)chartObject.Format.ThreeD.BevelBottomType).ToString());
                            }

                            if (base.Define1.Contains("宽度"))
                            {
                                strChartFormat += string.Format("底部棱台宽度:{0}|", chartObject.Format.ThreeD.BevelBottomInset.ToString());
                            }

                            if (base.Define1.Contains("高度"))
                            {
                                strChartFormat += string.Format("底部棱台高度:{0}|", chartObject.Format.ThreeD.BevelBottomDepth.ToString());
                            }
                        }

                        if (base.Define1.Contains("深度"))
                        {
                            // Depth is emitted only when Define1 contains the longer keyword, not
                            // just the outer depth keyword.
                            if (base.Define1.Contains("棱台深度"))
                            {
                                strChartFormat += string.Format("深度:{0}|", chartObject.Format.ThreeD.Depth.ToString());
                            }
                        }

                        if (base.Define1.Contains("曲面图"))
                        {
                            if (base.Define1.Contains("曲面图大小"))
                            {
                                strChartFormat += string.Format("曲面图大小:{0}|", chartObject.Format.ThreeD.ContourWidth.ToString());
                            }

                            if (base.Define1.Contains("曲面图颜色"))
                            {
                                // The contour colour is written as its RGB integer in decimal.
                                strChartFormat += string.Format("曲面图颜色:{0}|", chartObject.Format.ThreeD.ContourColor.RGB.ToString());
                            }
                        }

                        if (base.Define1.Contains("材料"))
                        {
                            // There is no enum cast here, so ToString writes whatever raw value
                            // the dynamic property returns.
                            strChartFormat += string.Format("材料:{0}|", chartObject.Format.ThreeD.PresetMaterial.ToString());
                        }
                    }

                    #endregion 三维格式
                }
                catch
                {
                    // Any exception discards every field gathered so far, so callers get either
                    // the full list or only this message.
                    strChartFormat = string.Format("图表{0}无效果", chartString);
                }
            }

            // A successful non-empty result always ends with a trailing "|".
            return strChartFormat;
        }
    }
}
