/*
 * Holds the settings for finding text inside a Word text frame: the search text, which frame and
 * which occurrence to use, a paragraph filter, a drop-cap count and a relative object, with
 * defaults set in the constructor.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam
{
   public   abstract class AbstractWordParseParamOfTextFrameFind: AbstractFindParseParam
    {
        public AbstractWordParseParamOfTextFrameFind()
        {
            // The frame number, occurrence count and drop-cap count all default to 1, because
            // these counts start at 1.
            Find_TextFrameNum = 1;
            Count = 1;
            Para = -1;
            DropCapNum =   1;
        }
        /// <summary>
        /// 查找特定对象的字符内容
        /// </summary>
        public string Find { get; set; }

        /// <summary>
        /// 指定选择查找的标签中的对象，比如<see cref="Find"/>对象的序号，从1开始
        /// </summary>
        public int Find_TextFrameNum { get; set; }

        /// <summary>
        /// 表示  对象出现次数，从1开始，只能整数值
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// 段落位置，
        /// 默认值 -1表示查找所有段落
        /// </summary>
        public int Para {get;set;}

        /// <summary>
        /// 首字下沉对象的次数
        /// </summary>
        public int DropCapNum { get; set; }

        public string RelativeObj { get; set; }
    }
}
