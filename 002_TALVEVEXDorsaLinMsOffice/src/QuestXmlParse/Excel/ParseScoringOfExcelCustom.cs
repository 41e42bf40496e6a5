using System.Xml;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Excel
{
    /// <summary>
    /// Custom Excel rules keep the whole element for the checker to read itself.
    /// </summary>
    public class ParseScoringOfExcelCustom : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            return new ExcelParseParamOfCustom() { xeFindParams = xe };
        }
    }
}
