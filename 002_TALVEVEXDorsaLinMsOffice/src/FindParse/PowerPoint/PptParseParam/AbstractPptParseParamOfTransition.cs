/*
 * Parameters for slide transition lookups; it carries only the slide number, which is 0 until set.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam
{
    public abstract class AbstractPptParseParamOfTransition : AbstractFindParseParam
    {
        public int SlideNum { get; set; }
    }
}
