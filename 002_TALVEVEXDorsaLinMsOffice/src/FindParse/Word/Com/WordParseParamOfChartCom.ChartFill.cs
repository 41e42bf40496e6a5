/*
 * Builds a pipe-separated description of a Word chart's fill, including only the items whose
 * Chinese keywords appear in Define1. It gets a late-bound chart object from GetChartObject and
 * reads fill visibility, pattern, foreground colour, fill type and border colour, in that order.
 * An invisible fill or any exception yields a "no fill" message instead.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Word;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    /// <summary>
    /// word图表实体参数com方式
    /// </summary>
    public partial class WordParseParamOfChartCom : AbstractWordParseParamOfChart
    {

        #region 内部方法
        /// <summary>
        /// 获取填充
        /// </summary>
        /// <param name="chartObj">输出word图表Object对象</param>
        /// <returns></returns>
        private string GetChartFill(Microsoft.Office.Interop.Word.Chart chartObj)
        {
            // Stays empty when GetChartObject returns null, so callers then receive "".
            string strFill = "";
            string errorInfo = "";

            // errorInfo is set by GetChartObject and later embedded in the no-fill message.
            dynamic objChartObj = GetChartObject(chartObj, ref errorInfo);
            if (objChartObj != null)
            {
                //填充
                try
                {
                    // Any non-zero Visible value counts as visible.
                    if (objChartObj.Fill.Visible != 0)
                    {
                        //图案填充
                        if (Define1.Contains("图案填充"))
                        {
                            // Assigns rather than appends because it is the first possible item; a
                            // numeric pattern string parses to the MsoPatternType member with that
                            // value.
                            strFill = Enum.Parse(typeof(MsoPatternType), objChartObj.Fill.Pattern.ToString(), true).ToString() + "|";
                        }
                        //前景色
                        if (Define1.Contains("前景色"))
                        {
                            strFill += objChartObj.Fill.ForeColor.RGB.ToString() + "|";
                        }
                        //填充类型
                        if (Define1.Contains("填充类型"))
                        {
                            // The numeric type code is kept as text so unmapped codes, e.g. "5",
                            // are output unchanged.
                            string type = (objChartObj.Fill.Type.ToString());
                            string strTtype = "";
                            switch (type)
                            {
                                case "1":
                                    strTtype = "纯色填充";
                                    break;
                                case "3":
                                    strTtype = "渐变填充";
                                    break;
                                case "6":
                                case "4":
                                    strTtype = "图片或纹理填充";
                                    break;
                                case "2":
                                    strTtype = "图案填充";
                                    break;
                                default:
                                    strTtype = type;
                                    break;
                            }

                            strFill += strTtype + "|";
                        }
                        //边框
                        if (Define1.Contains("边框"))
                        {
                            //边框颜色
                            if (Define1.Contains("边框颜色"))
                            {

                                // Reached only when Define1 contains "边框颜色", which also satisfies
                                // the outer "边框" check.
                                strFill += objChartObj.Border.Color.ToString() + "|";
                            }
                        }
                    }
                    else
                    {
                        strFill = string.Format("图表{0}无填充", errorInfo);
                    }

                }
                catch
                {
                    // A failed COM read discards any partial output and uses the no-fill message.
                    strFill = string.Format("图表{0}无填充", errorInfo);
                }
            }

            // Each included item ends with "|", so a non-empty property list has a trailing
            // separator.
            return strFill;
        }

        #endregion
    }
}
