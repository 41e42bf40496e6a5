/*
 * Reads selected formatting values from a chart's series or chart-group object and returns them as
 * one pipe-separated string. Define1 decides which values are wanted, and GetChartObject supplies
 * the object that is read. Each wanted value is added as "label:value|". If any read fails, the
 * result becomes a single message instead.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com
{
    public partial class ExcelParseParamOfCharts : TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam.AbstracExcelParseParamOfCharts
    {
        private string GetChartCustomProperties(Chart chartObj)
        {
            string str = "";
            // The ref text is not used; a null result leaves the output empty.
            dynamic chartObject = GetChartObject(chartObj, ref str);
            string rstvalue = "";
            if (chartObject != null)
            {
                // Properties are resolved at runtime through dynamic, so a member the object lacks
                // throws here and is handled by the catch.
                try
                {
                    #region 第一扇区起始角度
                    // Define1 is matched by substring, so one Define1 can request several values,
                    // which appear in this fixed order.
                    if (base.Define1.Contains("第一扇区起始角度"))
                    {
                        rstvalue += string.Format("第一扇区起始角度:{0}|", chartObject.FirstSliceAngle.ToString());
                    }
                    #endregion

                    #region 饼图分离程度
                    if (base.Define1.Contains("饼图分离程度"))
                    {
                        rstvalue += string.Format("饼图分离程度:{0}|", chartObject.Explosion.ToString());
                    }
                    #endregion

                    #region 系列绘制在
                    if (base.Define1.Contains("系列绘制在"))
                    {
                        // AxisGroup 1 and 2 get primary and secondary axis labels, and any other
                        // value is printed as its number; for example, 2 gives "系列绘制在:次坐标轴|".
                        rstvalue += string.Format("系列绘制在:{0}|",
                            chartObject.AxisGroup == 1 ? "主坐标轴"
                            : (chartObject.AxisGroup == 2 ? "次坐标轴" : chartObject.AxisGroup.ToString()));
                    }
                    #endregion

                    #region 系列重叠
                    if (base.Define1.Contains("系列重叠"))
                    {
                        rstvalue += string.Format("系列重叠:{0}|", chartObject.Overlap.ToString());
                    }
                    #endregion

                    #region 分类间距
                    if (base.Define1.Contains("分类间距"))
                    {
                        rstvalue += string.Format("分类间距:{0}|", chartObject.GapWidth.ToString());
                    }
                    #endregion
                }
                catch
                {
                    // This drops every value already collected and names the whole Define1 text as
                    // unset.
                    rstvalue = string.Format("未设置{0}", base.Define1);
                }
            }
            // This trims the trailing separator, so "A:1|B:2|" becomes "A:1|B:2".
            return rstvalue.Trim('|');
        }
    }
}
