/*
 * Parameters for shape lookups by slide and shape position, with Find and Count. The factory
 * creates only a COM parser for it.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam
{
    public abstract class AbstractPptParseParamOfShape : AbstractFindParseParam
    {
        public int SlideNum { get; set; }

        public int ShapeNum { get; set; }

        public string Find { get; set; }

        public int Count { get; set; }
    }
}
