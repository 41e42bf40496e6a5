/*
 * Parameters for animation-setting lookups; the Open XML parser reads SlideNum and TextFrame as
 * 1-based positions.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam
{
    public abstract class AbstractPptParseParamOfAnimationSetting : AbstractFindParseParam
    {
        public int SlideNum { get; set; }

        public int TextFrame { get; set; }

        public int MainSequenceIndex { get; set; }

        public string AnimEffect { get; set; }

    }
}
