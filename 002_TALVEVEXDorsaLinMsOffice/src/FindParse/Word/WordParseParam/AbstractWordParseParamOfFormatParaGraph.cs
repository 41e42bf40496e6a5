/*
 * Holds the paragraph-format lookup settings. The constructor starts Para and DropCapNum at 1,
 * while Count stays 0 and FindWordString stays null until a caller assigns them.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam
{
    public abstract class AbstractWordParseParamOfFormatParaGraph : AbstractFindParseParam
    {
        public AbstractWordParseParamOfFormatParaGraph()
        {
            Para = 1;
            DropCapNum = 1;
        }
        /// <summary>
        /// 段落索引
        /// </summary>
        public int Para { get; set; }
        /// <summary>
        /// 个数
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// 首字下沉索引
        /// </summary>
        public int DropCapNum { get; set; }
        /// <summary>
        /// 段落文字
        /// </summary>
        public string FindWordString { get; set; }
    }
}
