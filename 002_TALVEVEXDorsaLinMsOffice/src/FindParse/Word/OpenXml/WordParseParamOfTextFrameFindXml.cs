/*
 * Reads a text-frame property from an OpenXml Word main document part for scoring. GetKsAnswer
 * checks the input type and parses the inherited OpvbKey.PropKey into WordTextFrameFindEnum,
 * ignoring case. For PresetTextWrap, it finds the first AlternateContent in the body whose text
 * contains the inherited Find string, then returns the inner text of the Preset on that box's
 * first PresetTextWrap. Any other supported key returns the answer without setting its text.
 */
using DocumentFormat.OpenXml.Packaging;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System;
using System.Linq;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.OpenXml
{
    /// <summary>
    /// 文本框查询参数（DocumentFormat.OpenXml）
    /// </summary>
    public class WordParseParamOfTextFrameFindXml : AbstractWordParseParamOfTextFrameFind
    {
        /// <summary>
        /// 获取查询结果
        /// </summary>
        /// <param name="obj">需查询的对象</param>
        /// <param name="scoringResourcePath">评分资源路径（为了处理种子题评分）</param>
        /// <returns></returns>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            KsAnswerOfString result = new KsAnswerOfString();

            // Any other input, including null, fails here with IllegalMarkParamException instead
            // of returning an error answer.
            if (!(obj is MainDocumentPart))
            {
                throw new IllegalMarkParamException("WordParseParamOfTextFrameFindXml", "不是要求的WordprocessingDocument(OpenXml)类型");
            }
            MainDocumentPart mainPart = obj as MainDocumentPart;

            WordTextFrameFindEnum findEnum = WordTextFrameFindEnum.NotSupport;
            // An unknown or null key makes Enum.Parse throw, and the catch maps that to NotSupport
            // so the problem is reported through ErrInfo.
            try
            {
                findEnum = (WordTextFrameFindEnum)Enum.Parse(typeof(WordTextFrameFindEnum), OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                findEnum = WordTextFrameFindEnum.NotSupport;
            }

            if (findEnum == WordTextFrameFindEnum.NotSupport)
            {
                result.ErrInfo = "不支持的属性类型！";
                return result;
            }
            var docu = mainPart.Document;

            string findStr = "";
            if (findEnum == WordTextFrameFindEnum.PresetTextWrap)
            {
                // Example: with Find set to "abc", this picks the first AlternateContent whose
                // Text descendants include one containing "abc", and returns null if no box has
                // such text.
                var Alternate = mainPart.Document.Body.Descendants<DocumentFormat.OpenXml.AlternateContent>().FirstOrDefault(c => c.Descendants<DocumentFormat.OpenXml.Wordprocessing.Text>().FirstOrDefault(t => t.Text.Contains(this.Find)) != null);
                if (Alternate != null)
                {
                    // If the matched box has no PresetTextWrap, this is null and the answer text
                    // stays an empty string.
                    var a = Alternate.Descendants<DocumentFormat.OpenXml.Drawing.PresetTextWrap>().FirstOrDefault();
                    if (a != null)
                    {
                        findStr = a.Preset.InnerText;
                    }
                }
                // This is set even when nothing matched, so a missing frame or wrap gives an empty
                // string.
                result.KsAnswerTxt = findStr;
            }
            return result;
        }
    }
}
