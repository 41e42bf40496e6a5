/*
 * Answers table questions about a Word document: whether table text matches a pattern, what a
 * table's width is, and whether the table has a fixed layout. GetKsAnswer parses the property key
 * into WordTableTestRowColEnum, then uses the 1-based TableNo to pick tables from the body in
 * document order. In the text search, a TableNo of 999 selects every table. Results and a readable
 * description go into a string answer, and a missing table is reported through ErrInfo.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Vml;
using DocumentFormat.OpenXml.Wordprocessing;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.Log;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.OpenXml
{
    public class WordParseParamOfTableTestRowColXml : AbstractWordParseParamOfTableTestRowCol
    {
        private ILogger log = LoggerClient.GetLogger("WordParseParamOfTableTestRowColXml");
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            KsAnswerOfString ksAnswerOfString = new KsAnswerOfString();
            MainDocumentPart opvbTarget = obj as MainDocumentPart;
            if (opvbTarget == null)
                throw new IllegalMarkParamException("WordParseParamOfTableTestRowColXml", "不是要求的WordprocessingDocument(OpenXml)类型");

            WordTableTestRowColEnum wordTableTestRowColEnum;
            try
            {
                wordTableTestRowColEnum = (WordTableTestRowColEnum)Enum.Parse(typeof(WordTableTestRowColEnum), OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                wordTableTestRowColEnum = WordTableTestRowColEnum.NotSupport;
            }
            if (wordTableTestRowColEnum == WordTableTestRowColEnum.NotSupport)
            {
                ksAnswerOfString.ErrInfo = "不支持的属性类型！";
                return ksAnswerOfString;
            }

            Document document = opvbTarget.Document;
            // Scans at most ScoringConst.GetWordTableMax() tables. The answer stays "false" unless
            // a selected table matches.
            if (wordTableTestRowColEnum == WordTableTestRowColEnum.FindTableInnerText)
            {
                Table t = null;
                Regex regex = null;
                ksAnswerOfString.KsAnswerTxt = "false";
                var m_table = ScoringConst.GetWordTableMax();
                for (int i = 0; i < opvbTarget.Document.Body.Descendants<Table>().Count() && i < m_table; i++)
                {
                    if (TableNo == 999 || TableNo == i + 1)
                    {
                        t = opvbTarget.Document.Body.Descendants<Table>().ElementAt(i);
                        int j = 0;
                        if (TableNo == 999 || TableNo == i + 1)
                        {
                            // An empty Find returns the whole text of the first selected table
                            // instead of a boolean.
                            if (Find == "")
                            {
                                ksAnswerOfString.KsAnswerTxt = t.InnerText;
                                break;
                            }
                            else
                            {
                                // After uppercasing and removing spaces, Find is used as a regular
                                // expression, and the table text gets the same treatment, so the
                                // match ignores case and spacing: Find "a b" matches "AB" in the
                                // text.
                                regex = new Regex(Find.ToUpper().Replace(" ", ""));
                                j = regex.Matches(t.InnerText.ToUpper().Replace(" ", "")).Count;
                                // With Count 2, a table that contains the pattern twice gives
                                // "true" and ends the search at that table. Fewer matches move the
                                // search on to the next table.
                                if (j >= Count)
                                {
                                    ksAnswerOfString.KsAnswerTxt = "true";
                                    ksAnswerOfString.KsAnswerDescription = string.Format("----查找结果在第{0}张表",i+1);
                                    break;
                                }
                                
                            }
                        }
                    }
                }
                // Builds the description label: TableNo 999 becomes 所有表 (all tables), and any
                // other number n becomes 表n. The note about which table matched, set above, is
                // appended at the end.
                var tn = TableNo.ToString();
                ksAnswerOfString.KsAnswerDescription = string.Format("在{0}中查找'{1}'{2}处(.+ 表示任意字符 .*表示空或者任意字符){3}", tn.Replace("999", "所有表").Replace(tn, "表" + tn), Find, Count, ksAnswerOfString.KsAnswerDescription);
            }
            else if (wordTableTestRowColEnum == WordTableTestRowColEnum.TableWidth || wordTableTestRowColEnum == WordTableTestRowColEnum.TableLayout)
            {
                // TableNo is 1-based; a value larger than the table count returns an error answer.
                if (opvbTarget.Document.Body.Descendants<Table>().Count() < TableNo)
                {
                    ksAnswerOfString.ErrInfo = string.Format("不存在表{0}", TableNo);
                    return ksAnswerOfString;
                }

                Table t = opvbTarget.Document.Body.Descendants<Table>().ElementAt(TableNo - 1);
                if (wordTableTestRowColEnum == WordTableTestRowColEnum.TableWidth)
                {
                    TableWidth tableWidth = t.Descendants<TableWidth>().FirstOrDefault();
                    // Find may carry a numeric format after the prefix 格式|, as in "格式|0.0"; the
                    // remaining text is passed to ToString.
                    var df = Find.Replace("格式|", "");
                    if (tableWidth.Type == TableWidthUnitValues.Pct)
                    {
                        // Pct widths are stored in fiftieths of a percent, so 5000 becomes 100 and
                        // is shown with a trailing %.
                        ksAnswerOfString.KsAnswerTxt = (Convert.ToDouble((string)tableWidth.Width) / 50).ToString(df) + "%";
                    }
                    else if (tableWidth.Type == TableWidthUnitValues.Dxa)
                    {
                        if (string.IsNullOrWhiteSpace(df))
                            df = "0.00";
                        // Dxa widths are twentieths of a point. Dividing by 567, about the twips
                        // in a centimetre, gives centimetres: 5670 gives "10.00厘米" with the
                        // default format.
                        ksAnswerOfString.KsAnswerTxt = (Convert.ToDouble((string)tableWidth.Width) / 567).ToString(df) + "厘米";
                    }
                    else if (tableWidth.Type == TableWidthUnitValues.Auto)
                    {
                        ksAnswerOfString.KsAnswerTxt = "自动";
                    }
                    else
                        ksAnswerOfString.KsAnswerTxt = tableWidth.Width;
                    ksAnswerOfString.KsAnswerDescription = string.Format("表{0}的宽度：{1}", TableNo, ksAnswerOfString.KsAnswerTxt);
                }
                else if (wordTableTestRowColEnum == WordTableTestRowColEnum.TableLayout)
                {
                    // Any TableLayout element makes the answer "false", whatever its type value.
                    // Only its absence counts as resizing automatically to fit the content.
                    var tableLayout = t.Descendants<TableLayout>().FirstOrDefault();
                    if (tableLayout != null)
                        ksAnswerOfString.KsAnswerTxt = "false";
                    else
                        ksAnswerOfString.KsAnswerTxt = "true";
                    ksAnswerOfString.KsAnswerDescription = string.Format("表{0}是否自动重调尺寸以适应内容", TableNo);
                }
            }

            return ksAnswerOfString;
        }
    }
}
