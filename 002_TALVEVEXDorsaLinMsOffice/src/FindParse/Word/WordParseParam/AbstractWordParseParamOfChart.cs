/*
 * Holds the chart lookup settings on top of the shared parse-parameter base. The constructor
 * starts ChartNum and SeriesIndex at 1. Find_SeriesPoints stays 0 and the strings stay null until
 * a caller sets them.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam
{
    public abstract class AbstractWordParseParamOfChart: AbstractFindParseParam
    {
        public AbstractWordParseParamOfChart()
        {
            ChartNum = 1;
            SeriesIndex = 1;
        }
        
        public int ChartNum { get; set; }
        /// <summary>
        /// 序列索引
        /// </summary>
        public int SeriesIndex { get; set; }
        /// <summary>
        /// 扩展定义
        /// </summary>
        public string ExtendDefine { get; set; }
        public string Find_SeriesPointsFormat { get; set; }

        public int Find_SeriesPoints { get; set; }
    }
}
