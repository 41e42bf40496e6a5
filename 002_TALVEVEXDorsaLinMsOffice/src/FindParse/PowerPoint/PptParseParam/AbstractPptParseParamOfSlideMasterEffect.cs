/*
 * Parameters for slide master effects: a shape position, watermark text and a count. It carries no
 * slide number.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam
{
    public abstract class AbstractPptParseParamOfSlideMasterEffect : AbstractFindParseParam
    {
        public int ShapeNum { get; set; }

        public string WatermarkText { get; set; }

        public int Count { get; set; }
    }
}
