/*
 * Computes a scoring answer for slide find parameters by passing the parameter element to a parser
 * chosen from its WepType attribute. When Define8 is "MultipleSlides", it sets SlideNum on the
 * shared element to each comma-separated FindNum entry in turn, evaluates each one, and joins the
 * answer texts with "|". It stops at the first error. Otherwise the element is parsed and
 * evaluated once.
 */
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.QuestXmlParse;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System;
using System.Linq;
using System.Xml;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com
{
    public class PptParseParamOfSlideCustomCom : AbstractFindParseParam
    {
        /// <summary>
        /// This element is changed during multi-slide evaluation, so afterwards SlideNum keeps the
        /// last slide processed.
        /// </summary>
        public XmlElement xeFindParams;

        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            string wepType = xeFindParams.GetAttribute(XmlScoringResource.WepType);
            int quesTypeId = 3;
            int industryType = 1;
            var parser = MsOfficeXmlSimpleFactory.GetParserByType(quesTypeId, wepType, industryType);
            if (Define8 == "MultipleSlides")
            {
                string findNum = xeFindParams.GetAttribute(XmlScoringResource.FindNum);
                // Empty entries are dropped, so "1,,3" gives two slides. An empty FindNum gives no
                // iterations and an empty answer.
                string[] arrFindNum =
                    findNum.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                KsAnswerOfString tempKsAnswerOfString = new KsAnswerOfString();
                tempKsAnswerOfString.KsAnswerTxt = "";
                foreach (string slideNum in arrFindNum)
                {
                    // SlideNum is overwritten before each conversion, so each parse sees only one
                    // slide.
                    xeFindParams.SetAttribute("SlideNum", slideNum);
                    var tempParseRuleOfSlideCom = parser.ConvertParseFindParam(xeFindParams);

                    KsAnswerOfString tempAKsAnswer =
                         tempParseRuleOfSlideCom.GetKsAnswer(obj, scoringResourcePath) as KsAnswerOfString;

                    if (tempAKsAnswer.ErrInfo != null)
                    {
                        // The slide-number prefix is added only when the message lacks the marker
                        // text, so a message is never prefixed twice.
                        if (!tempAKsAnswer.ErrInfo.Contains("张幻灯片"))
                        {
                            tempAKsAnswer.ErrInfo = string.Format("第{0}张幻灯片，{1}", slideNum, tempAKsAnswer.ErrInfo);
                        }
                        tempKsAnswerOfString.ErrInfo = tempAKsAnswer.ErrInfo;
                        // The first error is kept, and text gathered before it remains in the
                        // answer.
                        break;
                    }

                    tempKsAnswerOfString.KsAnswerTxt = tempKsAnswerOfString.KsAnswerTxt + tempAKsAnswer.KsAnswerTxt + "|";
                }
                // For answers "A" and "B", the text builds to "A|B|" and trims to "A|B".
                tempKsAnswerOfString.KsAnswerTxt = tempKsAnswerOfString.KsAnswerTxt.Trim('|');

                return tempKsAnswerOfString;
            }
            else
            {

                var ksAnswer = parser.ConvertParseFindParam(xeFindParams).GetKsAnswer(obj, scoringResourcePath);

                return ksAnswer;

            }
        }
    }
}
