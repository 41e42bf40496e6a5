/*
 * Answers a custom find request by handing it to another parser: the WepType attribute of
 * xeFindParams picks a parser from MsOfficeXmlSimpleFactory, which converts the same element into
 * a find parameter whose GetKsAnswer gives the answer.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com
{
    using System.Xml;
    using TALVEVEX.DorsaLin.DorsaLinRule;
    using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;
    using SYNETOR.QB.FileOperationItem.Mark;
    using MsOffice.QuestXmlParse;
    using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;

    public class ExcelParseParamOfCustom : AbstractFindParseParam
    {
        /// <summary>
        /// Must be assigned before GetKsAnswer runs, because it is read both for the marker
        /// attribute and for the conversion.
        /// </summary>
        public XmlElement xeFindParams;
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            string strMarkerValue = xeFindParams.GetAttribute(XmlScoringResource.WepType);
            int officeType = 2;
            int tackleType = 1;
            ParseScoringRuleBase parserOfSrc = MsOfficeXmlSimpleFactory.GetParserByType(officeType, strMarkerValue, tackleType);
            IKsAnswer ksAnswer= parserOfSrc.ConvertParseFindParam(xeFindParams).GetKsAnswer(obj, scoringResourcePath);

            return ksAnswer;
        }
    }
}
