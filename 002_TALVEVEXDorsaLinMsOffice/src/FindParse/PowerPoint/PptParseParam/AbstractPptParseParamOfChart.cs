/*
 * Parameters for chart lookups: slide, chart and series positions plus a Find value. No defaults
 * are set, so each number starts at 0.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam
{
    public abstract class AbstractPptParseParamOfChart : AbstractFindParseParam
    {
        public int SlideNum { get; set; }

        public int ChartNum { get; set; }

        public int SeriesIndex { get; set; }

        public string Find { get; set; }
    }
}
