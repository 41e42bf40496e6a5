/*
 * Parameters for finding content on a slide. The constructor sets SlideNum and TextFrame to 1, so
 * the first slide and first text box are used unless the caller changes them. Find and SlideNums
 * start null.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam
{
    public abstract class AbstractPptParseParamOfSlideFind : AbstractFindParseParam
    {
        public AbstractPptParseParamOfSlideFind()
        {
            this.SlideNum = 1;
            this.TextFrame = 1;
        }

        public int SlideNum { get; set; }

        /// <summary>
        /// 表示老师标准评判文档中文本框的位置序号（1表示第一个文本框，2表示第二个依次递推）
        /// </summary>
        public int TextFrame { get; set; }

        public string Find { get; set; }

        /// <summary>
        /// 表示老师标准评判文档中PPT页数（1,2,3,4,...,N 表示第1张 第2张~~第N张)
        /// </summary>
        public string SlideNums { get; set; }
    }
}
