/*
 * Builds a pipe-separated text description of pie chart settings on a Word chart, picking which
 * settings to report from the keywords found in Define1. When Define1 contains "是否设置", each
 * requested setting is reported as True or False. Otherwise the raw angle and explosion values are
 * reported, along with the wrap style. Any exception discards the result and returns "未设置"
 * followed by Define1.
 */
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using System;
using System.Linq;
using TALVEVEX.DorsaLin;
using Word = Microsoft.Office.Interop.Word;
using System.Reflection;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    public partial class WordParseParamOfChartCom : AbstractWordParseParamOfChart
    {

        /// <summary>
        /// Each requested setting is appended as "label:value|", and the trailing pipe is trimmed
        /// on return.
        /// </summary>
        private string GetChartCustomProperties(Word::Chart chartObj)
        {
            string str = "";
            try
            {
                if (Define1.Contains("是否设置"))
                {

                    if (Define1.Contains("第一扇区起始角度"))
                    {
                        // A start angle of 0 counts as not set. Any positive angle yields True.
                        str += string.Format("第一扇区起始角度:{0}|", (chartObj.ChartGroups(SeriesIndex).FirstSliceAngle > 0).ToString());
                    }
                    if (Define1.Contains("饼图分离程度"))
                    {
                        Word::Series series = (Word::Series)chartObj.SeriesCollection(SeriesIndex);
                        bool exploded = series.Explosion > 0;
                        // When the series as a whole is not exploded, the individually exploded
                        // points are counted instead. Office collections are 1-based, so i runs
                        // from 1 to Count.
                        if (exploded == false)
                        {
                            int explodedPoints = 0;
                            for (int i = 1; i <= series.Points().Count; i++)
                            {
                                Word::Point point = (Word::Point)series.Points(i);
                                if (point.Explosion > 0)
                                {
                                    explodedPoints++;
                                }
                            }
                            // Example: with Find_SeriesPoints at 2 and three points, two of them
                            // with Explosion above 0, exploded becomes True.
                            exploded = (explodedPoints >= this.Find_SeriesPoints);
                        }
                        str += string.Format("饼图分离程度:{0}|", exploded.ToString());
                    }
                }
                else
                {
                    if (Define1.Contains("第一扇区起始角度"))
                    {
                        str += string.Format("第一扇区起始角度:{0}|", (string)chartObj.ChartGroups(SeriesIndex).FirstSliceAngle.ToString());
                    }
                    if (Define1.Contains("饼图分离程度"))
                    {
                        Word::Series series = (Word::Series)chartObj.SeriesCollection(SeriesIndex);
                        str += string.Format("饼图分离程度:{0}|", (string)series.Explosion.ToString());
                    }
                    if (Define1.Contains("环绕方式"))
                    {
                        string name = "";
                        // Inline charts get the fixed label "嵌入型", floating shapes get the
                        // WrapFormat.Type enum name, and any other parent leaves the name empty.
                        if(chartObj.Parent is Word::InlineShape )
                        {
                            var item = (chartObj.Parent as Word::InlineShape);
                            name = "嵌入型";
                        }
                        else if(chartObj.Parent is Word::Shape)
                        {
                            var item = (chartObj.Parent as Word::Shape);
                            name= item.WrapFormat.Type.ToString();
                        }
                        str += string.Format("环绕方式:{0}|",name);
                    }
                }
            }
            catch
            {
                // Entries already gathered before the failure are dropped here.
                str = string.Format("未设置{0}", Define1);
            }
            // Pipes are trimmed from both ends, so "A:1|B:2|" becomes "A:1|B:2".
            return str.Trim(new char[] { '|' });
        }
    }
}
