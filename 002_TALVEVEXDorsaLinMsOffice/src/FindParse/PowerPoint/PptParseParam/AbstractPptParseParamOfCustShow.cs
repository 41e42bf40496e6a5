/*
 * Names the custom show to inspect; the factory only ever creates a COM parser for it.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam
{
    public abstract class AbstractPptParseParamOfCustShow : AbstractFindParseParam
    {
        public string CustShowName { get; set; }
    }
}
