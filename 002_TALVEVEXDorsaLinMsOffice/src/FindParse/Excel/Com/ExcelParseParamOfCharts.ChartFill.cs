/*
 * Reads the fill and outline formatting of a chart element and returns it as one '|'-separated
 * string. Define1 picks which properties are included, by testing it for Chinese keywords.
 * GetChartObject supplies the dynamic COM target and its name. If the fill is invisible, or any
 * property read throws, a "no fill" message naming the element replaces the whole result.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
using Microsoft.Office.Core;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com
{
    public partial class ExcelParseParamOfCharts: AbstracExcelParseParamOfCharts
    {
        private string GetChartFill(Chart chartObj)
        {
            string rt = "";
            string name = "";
            // GetChartObject sets name through ref. If it returns null, the method skips every
            // read and returns an empty string.
            dynamic ch = this.GetChartObject(chartObj, ref name);
            if (ch != null)
            {
                try
                {
                    // A Visible value of 0 is the Office tri-state false, so only a visible fill
                    // goes on to the property reads.
                    if (ch.Fill.Visible != 0)
                    {
                        if (Define1.Contains("图案填充"))
                        {
                            // Enum.Parse accepts the numeric string. It yields the MsoPatternType
                            // member name when one matches, and otherwise leaves the number as
                            // text.
                            rt = Enum.Parse(typeof(MsoPatternType), ch.Fill.Pattern.ToString(), true).ToString() + "|";
                        }
                        if (Define1.Contains("前景色"))
                        {
                            rt += ch.Fill.ForeColor.RGB.ToString() + "|";
                        }
                        if (Define1.Contains("填充类型"))
                        {
                            // Type arrives as a number in text form. Known codes map to Chinese
                            // labels, with 4 and 6 both giving the picture-or-texture label. Any
                            // other code is passed through unchanged.
                            string pattern = ch.Fill.Type.ToString();
                            string msoPattern = "";
                            switch (pattern)
                            {
                                case "1":
                                    msoPattern = "纯色填充";
                                    break;
                                case "3":
                                    msoPattern = "渐变填充";
                                    break;
                                case "4":
                                    msoPattern = "图片或纹理填充";
                                    break;
                                case "6":
                                    msoPattern = "图片或纹理填充";
                                    break;
                                case "2":
                                    msoPattern = "图案填充";
                                    break;
                                default:
                                    msoPattern = pattern;
                                    break;
                            }
                            rt = rt + msoPattern + "|";
                        }

                        //边框颜色
                        if (Define1.Contains("边框"))
                        {
                            // This inner test is the one that decides output, since any Define1
                            // containing "边框颜色" also contains "边框".
                            if (Define1.Contains("边框颜色"))
                            {
                                // The border color is appended as its raw numeric value, unlike
                                // the RGB read used for the fill's foreground color.
                                rt += ch.Border.Color.ToString() + "|";
                            }
                        }

                        // Any keyword containing "线条", such as "线条宽度", opens this section. The
                        // specific sub-keywords below then choose which line properties are
                        // listed.
                        if (Define1.Contains("线条"))
                        {
                            string border = "";
                            if (ch.Format.Line.Visible == 0)
                            {
                                border += "无线条|";
                            }
                            else
                            {
                                if (Define1.ToUpper().Contains("线条类型"))
                                {
                                    border += string.Format("类型:{0}|", ch.Format.Line.Style.ToString());
                                }
                                if (Define1.ToUpper().Contains("线条短划线类型"))
                                {
                                    border += string.Format("短划线类型:{0}|", ch.Format.Line.DashStyle.ToString());
                                }
                                if (Define1.ToUpper().Contains("线条宽度"))
                                {
                                    border += string.Format("宽度:{0}|", ch.Format.Line.Weight.ToString());
                                }
                                if (Define1.ToUpper().Contains("线条透明度"))
                                {
                                    border += string.Format("透明度:{0}|", ch.Format.Line.Transparency.ToString());
                                }
                                if (Define1.ToUpper().Contains("线条颜色"))
                                {
                                    border += string.Format("颜色:{0}|", ch.Format.Line.ForeColor.RGB.ToString());
                                }
                            }
                            // Each piece of border already ends in '|'. If no sub-keyword matches,
                            // only the label is appended.
                            rt += string.Format("线条形状边框：{0}", border);
                        }
                    }
                    else
                    {
                        rt = string.Format("图表{0}无填充", name);
                    }
                }
                catch
                {
                    // Any failure in a COM property read discards the parts built so far.
                    rt = string.Format("图表{0}无填充", name);
                }
            }

            // Only the leading and trailing pipes are removed. For example, "2|255|" becomes
            // "2|255".
            return rt.Trim('|');
        }
    }
}
