/*
 * Parameters for text-effect lookups: slide and shape positions, a view type and the WordArt text.
 * None has a default, so numbers start at 0 and strings at null.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam
{
    public abstract class AbstractPptParseParamOfTextEffect : AbstractFindParseParam
    {
        public int SlideNum { get; set; }

        public string ViewType { get; set; }

        public int ShapeNum { get; set; }

        /// <summary>
        /// 艺术字文本内容
        /// </summary>
        public string TextCharactor { get; set; }
    }
}
