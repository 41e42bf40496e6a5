/*
 * Holds the settings for document-level queries: a paragraph index or range, a page, text, a count
 * and a section. The constructor gives only PageIndex a starting value, 1. Para, BeginPara,
 * EndPara, Count and SectionsNum start at the int default of 0, and Find, ExtendDefine and
 * Find_Result start at null.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam
{
    public abstract   class AbstractWordParseParamOfDocument : AbstractFindParseParam
    {
        public AbstractWordParseParamOfDocument()
        {
            PageIndex = 1;
        }
        /// <summary>
        /// 段落索引
        /// </summary>
        public int Para { get; set; }
        public int BeginPara { get; set; }
        public int EndPara { get; set; }
        /// <summary>
        /// 页面索引
        /// </summary>
        public int PageIndex { get; set; }
        /// <summary>
        /// 段落文字
        /// </summary>
        public string Find { get; set; }
        /// <summary>
        /// 段落个数
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// 扩展定义
        /// </summary>
        public string ExtendDefine { get; set; }
        public string Find_Result { get; set; }
        public int SectionsNum { get; set; }
    }
}
