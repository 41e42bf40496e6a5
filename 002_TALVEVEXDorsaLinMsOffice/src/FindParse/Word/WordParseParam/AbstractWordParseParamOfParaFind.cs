/*
 * Holds the paragraph search settings: text, starting paragraph, count and section. The
 * constructor sets Para and Count to 1. SectionsNum stays 0 and Find stays null until assigned.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam
{
    public abstract class AbstractWordParseParamOfParaFind : AbstractFindParseParam
    {
        public AbstractWordParseParamOfParaFind()
        {
            Para = 1;
            Count = 1;
        }
        /// <summary>
        ///段落文本
        /// </summary>
        public string Find { get; set; }
        /// <summary>
        /// 段落索引
        /// </summary>
        public int Para { get; set; }
        /// <summary>
        /// 段落个数
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// 节索引
        /// </summary>
        public int SectionsNum { get; set; }
    }
}
