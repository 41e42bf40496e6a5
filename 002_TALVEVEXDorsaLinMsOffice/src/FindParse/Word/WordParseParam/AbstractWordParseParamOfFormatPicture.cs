/*
 * Holds the picture lookup settings: a paragraph, a row, a column and Pic_Name. The constructor
 * starts Para, Row and Col at 1. Pic_Name stays null until set.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam
{
    public abstract class AbstractWordParseParamOfFormatPicture : AbstractFindParseParam
    {
        public AbstractWordParseParamOfFormatPicture()
        {
            Para = 1;
            Row = 1;
            Col = 1;
        }
        
        /// <summary>
        /// 段落索引
        /// </summary>
        public int Para { get; set; }
        /// <summary>
        /// 行索引
        /// </summary>
        public int Row { get; set; }
        /// <summary>
        /// 列索引
        /// </summary>
        public int Col { get; set; }
        /// <summary>
        /// 位图名称
        /// </summary>
        public string Pic_Name { get; set; }
    }
}
