/*
 * Holds the settings for locating a shape in a Word document: which shape to use, counted from 1,
 * and a search string.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam
{
    /// <summary>
    /// 解析word中的形状对象
    /// </summary>
    public abstract class AbstractWordParseParamOfShape : AbstractFindParseParam
    {
        /// <summary>
        /// The constructor sets ShapeNum so that callers who never assign it still point at the
        /// first shape.
        /// </summary>
        public AbstractWordParseParamOfShape()
        {
            ShapeNum = 1;
        }
        /// <summary>
        /// 指定形状对象中的第几个，（第一个必须为1）
        /// 
        /// 默认值为1
        /// </summary>
        public int ShapeNum { get; set; }

        public string Find { get; set; }
    }
}
