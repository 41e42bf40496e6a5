/*
 * Reads one paragraph-formatting property from a Word document opened through COM and returns it
 * as a text answer. GetKsAnswer first checks that the object is a Word document, then maps the
 * inherited OpvbKey.PropKey to a WordFormatParaGraphEnum value and branches on it. Two
 * line-spacing keys find the first paragraph that contains FindWordString. Most other keys read
 * the paragraph at the inherited 1-based Para index, or average over Count paragraphs from there.
 * The drop-cap keys pick the DropCapNum-th paragraph that has a drop cap.
 */
using System;
using Microsoft.Office.Interop.Word;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using TALVEVEX.DorsaLin.Log;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    /// <summary>
    /// Every result is a KsAnswerOfString: KsAnswerTxt holds the value read, ErrInfo marks a
    /// failure, and KsAnswerDescription notes a value that was not found.
    /// </summary>
    public class WordParseParamOfFormatParaGraphCom : AbstractWordParseParamOfFormatParaGraph
    {
        /// <summary>
        /// Used only to record COM errors raised while drop caps are inspected.
        /// </summary>
        private ILogger log = LoggerClient.GetLogger("TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com.WordParseParamOfFormatParaGraphCom");
        /// <summary>
        /// Any object that is not a Word _Document raises IllegalMarkParamException before the
        /// document is touched. A supported key that no branch below handles returns an answer with
        /// every field left unset.
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            _Document doc = obj as _Document;
            if (doc == null)
            {
                throw new IllegalMarkParamException("WordParseParamOfFormatParaGraphCom", "不是要求的MSWord._Document类型");
            }
            WordFormatParaGraphEnum propKey = WordFormatParaGraphEnum.NotSupport;
            try
            {
                // Matching ignores case, so "linespacing" and "LineSpacing" give the same key; a
                // name outside the enum throws and is turned into NotSupport.
                propKey = (WordFormatParaGraphEnum)Enum.Parse(typeof(WordFormatParaGraphEnum), OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                //不是WordFormatParaGraphEnum中枚举值
                propKey = WordFormatParaGraphEnum.NotSupport;
            }
            KsAnswerOfString resultAns = new KsAnswerOfString();
            if (propKey == WordFormatParaGraphEnum.NotSupport)
            {
                resultAns.ErrInfo = "不支持的属性类型！";
                return resultAns;
            }
            // Caps how many paragraphs the text search below may scan.
            int maxwordcnt = ScoringConst.GetWordParasMax();
            if (propKey == WordFormatParaGraphEnum.LineSpacingRule_1 || propKey == WordFormatParaGraphEnum.LineSpacingRule)
            {
                string txtvalue = String.Empty;
                int i = 1;
                // i counts the paragraphs already checked. With a cap of 3, paragraphs 1 to 3 are
                // searched, and the loop stops once i reaches 4.
                foreach (Paragraph item in doc.Paragraphs)
                {
                    String txt = item.Range.Text;
                    // Only the first paragraph whose text contains the search string is used;
                    // later matches are ignored.
                    if (txt.IndexOf(FindWordString) > -1)
                    {
                        if (propKey == WordFormatParaGraphEnum.LineSpacingRule_1)
                        {
                            // Converts points to lines at 12 points per line, so 18 points gives
                            // 1.5.
                            txtvalue = (item.LineSpacing / 12).ToString();
                        }
                        else if (propKey == WordFormatParaGraphEnum.LineSpacingRule)
                        {
                            // Gives the name of the WdLineSpacing value, not its number.
                            txtvalue = item.LineSpacingRule.ToString();
                        }

                        break;
                    }
                    i++;
                    if (i > maxwordcnt)
                    {
                        break;
                    }
                }
                // An empty result means no paragraph within the cap matched. The answer then
                // carries a description rather than ErrInfo.
                if (string.IsNullOrEmpty(txtvalue))
                {
                    resultAns.KsAnswerDescription = "在指定的文档中未找到【" + FindWordString + "】。";
                }
                resultAns.KsAnswerTxt = txtvalue;
                return resultAns;
            }
            int paracnt = doc.Paragraphs.Count;
            // Word's Paragraphs collection is 1-based, so Para may equal the paragraph count but
            // not exceed it.
            if (Para > paracnt)
            {
                resultAns.ErrInfo = "考生文档段落数量小于指定段落参数！";
                return resultAns;
            }
            if (propKey == WordFormatParaGraphEnum.LineUnitBefore)
            {
                float lineupbefore = doc.Paragraphs[Para].LineUnitBefore;
                string lineUnitBeforeText = lineupbefore.ToString();
                // A LineUnitBefore of zero is treated as "set in points, not lines". Spacing in
                // points is then turned into lines at 12 points per line, rounded to one decimal,
                // so 18 points gives "1.5".
                if (IsEqualFloat(lineupbefore, 0))
                {
                    lineUnitBeforeText = Math.Round(doc.Paragraphs[Para].SpaceBefore / 12, 1).ToString();
                }
                resultAns.KsAnswerTxt = lineUnitBeforeText;
            }
            else if (propKey == WordFormatParaGraphEnum.LineUnitAfter)
            {
                float lineUnitAfter = doc.Paragraphs[Para].LineUnitAfter;
                string lineUnitAfterText = lineUnitAfter.ToString();
                // Same fallback as for spacing before: 6 points after gives "0.5".
                if (IsEqualFloat(lineUnitAfter, 0))
                {
                    lineUnitAfterText = Math.Round(doc.Paragraphs[Para].SpaceAfter / 12, 1).ToString();
                }
                resultAns.KsAnswerTxt = lineUnitAfterText;
            }
            else if (propKey == WordFormatParaGraphEnum.ParaStyle)
            {
                // A paragraph without a style gets a description instead of a style name.
                Microsoft.Office.Interop.Word.Style styleOfPara = doc.Paragraphs[Para].Style;
                if (styleOfPara != null)
                {
                    // NameLocal gives the style name in the language of the Word installation.
                    resultAns.KsAnswerTxt = styleOfPara.NameLocal;
                }
                else
                {
                    resultAns.KsAnswerDescription = "在指定的段落中没有找到样式。";
                }
            }
            else if (propKey == WordFormatParaGraphEnum.CharacterFirstIndent)
            {
                // A nonzero Count averages the property over Count paragraphs starting at Para.
                // For example, indents of 2, 2 and 4 with Count 3 give "2.66..".
                if (Count != 0)
                {
                    float tmp = 0;
                    for (int i = 0; i < Count; i++)
                    {
                        // Stops at the last paragraph of the document. The sum is still divided by
                        // Count afterwards.
                        if (Para + i > paracnt)
                        {
                            break;
                        }
                        tmp += doc.Paragraphs[Para + i].CharacterUnitFirstLineIndent;
                    }
                    resultAns.KsAnswerTxt = (tmp / Count).ToString();
                }
                else
                {
                    resultAns.KsAnswerTxt = doc.Paragraphs[Para].CharacterUnitFirstLineIndent.ToString();
                }
            }
            else if (propKey == WordFormatParaGraphEnum.CharacterLeftIndent)
            {
                // Averages the left indent in the same way as the first-line indent above.
                if (Count != 0)
                {
                    float tmp = 0;
                    for (int i = 0; i < Count; i++)
                    {
                        if (Para + i > paracnt)
                        {
                            break;
                        }
                        tmp += doc.Paragraphs[Para + i].CharacterUnitLeftIndent;
                    }
                    resultAns.KsAnswerTxt = (tmp / Count).ToString();
                }
                else
                {
                    resultAns.KsAnswerTxt = doc.Paragraphs[Para].CharacterUnitLeftIndent.ToString();
                }
            }
            else if (propKey == WordFormatParaGraphEnum.CharacterRightIndent)
            {
                // Averages the right indent in the same way as the first-line indent above.
                if (Count != 0)
                {
                    float tmp = 0;
                    for (int i = 0; i < Count; i++)
                    {
                        if (Para + i > paracnt)
                        {
                            break;
                        }
                        tmp += doc.Paragraphs[Para + i].CharacterUnitRightIndent;
                    }
                    resultAns.KsAnswerTxt = (tmp / Count).ToString();
                }
                else
                {
                    resultAns.KsAnswerTxt = doc.Paragraphs[Para].CharacterUnitRightIndent.ToString();
                }
            }
            else if (propKey == WordFormatParaGraphEnum.LineSpacing)
            {
                //wdLineSpaceSingle的值为 0，它表示最后一行文本高度（包括任何脚注或尾注）加上少量额外间距。额外间距的变化基于该行中最大字体的字体大小。这是默认值
                //wdLineSpace1pt5的值为 1，它表示行距是单倍行距的 1.5 倍。
                //wdLineSpaceDouble的值为 2，它表示段落行之间有两个空格的行距。
                //wdLineSpaceMultiple的值为 5，它表示文档中的行距设置为 LineSpacing 属性的值。
                float tmp = 0;
                // Each paragraph's value is normalised before it enters the sum. Under rule 5, a
                // LineSpacing of 18 counts as 1.5; under any other rule, the raw LineSpacing is
                // added.
                if (Count != 0)
                {
                    for (int i = 0; i < Count; i++)
                    {
                        if (Para + i > paracnt)
                        {
                            break;
                        }
                        if (Convert.ToInt32(doc.Paragraphs[Para + i].LineSpacingRule) == 5)
                        {
                            tmp += doc.Paragraphs[Para + i].LineSpacing / 12;
                        }
                        else
                        {
                            tmp += doc.Paragraphs[Para + i].LineSpacing;
                        }
                    }
                    // The sum is divided by Count, not by the number of paragraphs read.
                    tmp = tmp / Count;
                }
                else
                {
                    // Same test as the averaging branch, done here by comparing the converted rule
                    // with 5.
                    if (Convert.ToInt32(doc.Paragraphs[Para].LineSpacingRule) == 5)
                    {
                        tmp = doc.Paragraphs[Para].LineSpacing / 12;
                    }
                    else
                    {
                        tmp = doc.Paragraphs[Para].LineSpacing;
                    }
                }

                // An unaveraged reading is taken from the paragraph at Para alone.
                resultAns.KsAnswerTxt = tmp.ToString();
            }
            else if (propKey == WordFormatParaGraphEnum.DropCap_LinesToDrop)
            {
                int count = 0;
                // Paragraphs are counted in document order, and only those whose drop-cap position
                // is not wdDropNone are counted. DropCapNum selects, with 1-based counting, which
                // of these to report.
                foreach (Paragraph p in doc.Paragraphs)
                {
                    // A COM failure on one paragraph is logged, and that paragraph is skipped
                    // without being counted.
                    try
                    {
                        if (!WdDropPosition.wdDropNone.Equals(p.DropCap.Position))
                        {
                            count++;
                            if (count == DropCapNum)
                            {
                                resultAns.KsAnswerTxt = p.DropCap.LinesToDrop.ToString();
                                return resultAns;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Info("在判断段落首字母下沉的时候出现错误,详情:" + ex.Message ?? "");
                    }
                }
                // Reached when fewer than DropCapNum paragraphs have a drop cap.
                resultAns.ErrInfo = "未找到指定参数要求的'首字下沉'";
            }
            else if (propKey == WordFormatParaGraphEnum.DropCap_DistanceFromText)
            {
                int count = 0;
                foreach (Paragraph p in doc.Paragraphs)
                {
                    try
                    {
                        if (!WdDropPosition.wdDropNone.Equals(p.DropCap.Position))
                        {
                            count++;
                            if (count == DropCapNum)
                            {
                                // Converts points to centimetres at 0.03527 cm per point, so 28.35
                                // points gives about 1.0.
                                resultAns.KsAnswerTxt = (0.03527 * p.DropCap.DistanceFromText).ToString();
                                return resultAns;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Info("在判断段落首字母下沉的时候出现错误,详情:" + ex.Message ?? "");
                    }
                }
                // Reached under the same condition as the error for the lines-to-drop key.
                resultAns.ErrInfo = "未找到指定参数要求的'首字下沉'";
            }
            else if (propKey == WordFormatParaGraphEnum.Alignment)
            {
                // Returns the WdParagraphAlignment name, for example wdAlignParagraphCenter, not
                // its number.
                resultAns.KsAnswerTxt = doc.Paragraphs[Para].Alignment.ToString();
            }
            return resultAns;
        }
        /// <summary>
        /// 判断两个浮点型数据是否相等
        /// </summary>
        /// <param name="f1">第一个参数</param>
        /// <param name="f2">第二个参数</param>
        /// <returns>比较结果</returns>
        private bool IsEqualFloat(float f1, float f2)
        {
            //精度  
            float precision = 0.000001f;
            // Values count as equal when they differ by less than 0.000001. This is used above to
            // find a unit spacing of zero.
            if (Math.Abs(f1 - f2) < precision)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
