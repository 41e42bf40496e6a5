/*
 * Reads 3-D bevel, depth and material settings from a Word chart and returns them as one
 * pipe-separated string of label:value pairs. The chart is resolved through GetChartObject, and
 * keywords in Define1 decide which properties are read and appended. Any exception while reading
 * replaces the whole result with a message naming the chart type.
 */
using System;
using System.Linq;
using O2010 = Microsoft.Office.Interop.Word;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    using Office = Microsoft.Office.Core;

    public partial class WordParseParamOfChartCom : TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam.AbstractWordParseParamOfChart
    {
        private string GetChartFormat(O2010.Chart chartObj)
        {
            string type = "";
            // GetChartObject fills type, which is used only in the failure message. When chart is
            // null, the method returns an empty string.
            dynamic chart = GetChartObject(chartObj, ref type);
            string tight = "";
            if (chart != null)
            {
                try
                {
                    // Nothing is read unless Define1 contains this keyword, so the other keywords
                    // have no effect without it.
                    if (Define1.Contains("三维格式"))
                    {
                        #region 顶部棱台
                        if (Define1.Contains("顶部棱台"))
                        {
                            // Both bevel blocks check the same type, width and height keywords. If
                            // Define1 holds both the top and bottom bevel keywords plus one of
                            // these, that property is reported for both bevels.
                            if (Define1.Contains("类型"))
                            {
                                tight += string.Format("顶部棱台类型:{0}|", ((Office.MsoBevelType)chart.Format.ThreeD.BevelTopType).ToString());
                            }
                            if (Define1.Contains("宽度"))
                            {
                                tight += string.Format("顶部棱台宽度:{0}|", chart.Format.ThreeD.BevelTopInset.ToString());
                            }
                            if (Define1.Contains("高度"))
                            {
                                tight += string.Format("顶部棱台高度:{0}|", chart.Format.ThreeD.BevelTopDepth.ToString());
                            }
                        }
                        #endregion
                        #region 底部棱台
                        if (Define1.Contains("底部棱台"))
                        {
                            if (Define1.Contains("类型"))
                            {
                                tight += string.Format("底部棱台类型:{0}|", ((Office.MsoBevelType)chart.Format.ThreeD.BevelBottomType).ToString());
                            }
                            if (Define1.Contains("宽度"))
                            {
                                tight += string.Format("底部棱台宽度:{0}|", chart.Format.ThreeD.BevelBottomInset.ToString());
                            }
                            if (Define1.Contains("高度"))
                            {
                                tight += string.Format("底部棱台高度:{0}|", chart.Format.ThreeD.BevelBottomDepth.ToString());
                            }
                        }
                        #endregion
                        #region 深度
                        if (Define1.Contains("深度"))
                        {
                            // This keyword contains the outer one, so its presence alone decides
                            // whether depth is reported.
                            if (Define1.Contains("棱台深度"))
                            {
                                tight += string.Format("深度:{0}|", chart.Format.ThreeD.Depth.ToString());
                            }
                        }
                        #endregion
                        #region 材料
                        if (Define1.Contains("材料"))
                        {
                            tight += string.Format("材料:{0}|", chart.Format.ThreeD.PresetMaterial.ToString());
                        }
                        #endregion
                    }
                }
                catch
                {
                    // The message is assigned rather than appended, so it discards any entries
                    // collected before the failure.
                    tight = string.Format("图表{0}无效果", type);
                }
            }
            // Each entry ends in a pipe, and trimming drops the last one. For example, Define1
            // containing 三维格式, 顶部棱台 and 宽度 yields only "顶部棱台宽度:" followed by the inset value.
            return tight.Trim(new char[] { '|' });
        }
    }
}
