/*
 * Supplies the OpenXml PowerPoint properties parse parameter, whose answer method returns a new
 * string answer with nothing set on it.
 */
using SYNETOR.QB.FileOperationItem.Mark.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.Log;

namespace SYNETOR.QB.FileOperationItem.Mark.MsOffice.FindParse.PowerPoint.OpenXml
{
    public class PptParseParamOfParsePropsXml : AbstractPptParseParamOfParseProps
    {
        private ILogger log = LoggerClient.GetLogger("PptParseParamOfParsePropsXml");
        
        /// <summary>
        /// Both obj and scoringResourcePath are ignored, so each call yields a fresh, separate
        /// KsAnswerOfString.
        /// </summary>
        public override TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer.IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer.KsAnswerOfString ksAnswerOfString = new TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer.KsAnswerOfString();
            return ksAnswerOfString;
        }

    }
    
}
