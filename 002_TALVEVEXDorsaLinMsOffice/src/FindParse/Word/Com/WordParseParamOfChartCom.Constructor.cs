/*
 * Declares the COM chart parse parameter class, derived from AbstractWordParseParamOfChart, with
 * its own logger and a constructor that does nothing further.
 */
using Microsoft.Office.Interop.Word;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using Log=TALVEVEX.DorsaLin.Log;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    /// <summary>
    /// 查询解析参数类（图表） com版
    /// </summary>
    public partial class WordParseParamOfChartCom : AbstractWordParseParamOfChart
    {
        /// <summary>
        /// Initialized per instance, before the constructor body runs, under the name
        /// "WordParseParamOfChartCom".
        /// </summary>
        private Log.ILogger log = Log.LoggerClient.GetLogger("WordParseParamOfChartCom");

        public WordParseParamOfChartCom()
        {
        }
    }
}
