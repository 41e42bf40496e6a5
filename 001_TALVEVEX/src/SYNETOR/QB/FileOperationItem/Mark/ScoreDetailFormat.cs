/*
 * Turns a scoring-detail string into readable text. StringToXmlString splits the input into the
 * text before the XmlFile block, the block itself and the text after it. ScoreDetailFormatString
 * parses the block and writes one section of lines per File element and per Point. It keeps the
 * surrounding text at the start and end. Input without an XmlFile tag comes back unchanged, and so
 * does any input that throws while being split, parsed or read.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace SYNETOR.QB.FileOperationItem.Mark
{
    /// <summary>
    /// 通过Xml记录评分详细内容
    /// </summary>
    public class ScoreDetailFormat
    {
        #region 格式化
        public static string ScoreDetailFormatString(string xml)
        {
            try
            {
                StringBuilder sbResult = new StringBuilder();
                bool isXml = false;
                // Slot 0 is the prefix, slot 2 the XML block and slot 1 the suffix. The suffix
                // stays null when no end marker is found, and Append(null) then adds nothing.
                string[] strs = StringToXmlString(xml, out isXml);
                string s1 = strs[0];
                string s2 = strs[1];
                string xmlStr = strs[2];
                // <XmlFile Score="0">
                if (isXml)
                {
                    sbResult.Append(s1);


                    // Parse throws on a malformed block, and the catch below then returns the raw
                    // input.
                    XElement xeRoot = XElement.Parse(xmlStr);
                    //文件级节点
                    foreach (XElement sonNode in xeRoot.Elements(TwoLevelNode.File))
                    {
                        // A childless File carries only a file-level message, such as one written
                        // by ModifyFileFlag; an empty message prints nothing.
                        if (!sonNode.HasElements)
                        {
                            //文件级节点,有标记无子节点
                            string fileName = sonNode.Attribute(TwoLevelNode.FileName).Value.ToString();
                            string fileFlagValue = sonNode.Value.ToString();
                            if (!string.IsNullOrEmpty(fileFlagValue))
                            {
                                // Messages that already name the file are printed as they are;
                                // others get the name prepended. For example, FileName 'a.docx'
                                // with text 'not found' prints "作答文件：'a.docx',not found".
                                if (fileFlagValue.Contains(fileName))
                                {
                                    sbResult.AppendLine(fileFlagValue);
                                }
                                else
                                {
                                    sbResult.AppendLine(String.Format("作答文件：'{0}',{1}", fileName, fileFlagValue));
                                }

                            }

                        }
                        else
                        {

                            string fileName = sonNode.Attribute(TwoLevelNode.FileName).Value.ToString();
                            // Casting a missing attribute to string yields null, so a file written
                            // with parseType 0 shows an empty parse type.
                            string ParseType = (string)sonNode.Attribute(TwoLevelNode.ParseType) ?? string.Empty;

                            sbResult.AppendLine();
                            sbResult.AppendLine("******************开始评分文件：'" + fileName + "',解析方式：'" + ParseType + "'");
                            //评分点集合
                            foreach (XElement primaryNode in sonNode.Elements(ThreeLevelNode.Point))
                            {
                                //评分点
                                sbResult.AppendLine();

                                string id = primaryNode.Attribute(ThreeLevelNode.ID).Value.ToString();
                                string pFlag = primaryNode.Attribute(ThreeLevelNode.Flag).Value.ToString();

                                //标记分数
                                double fullScore = Convert.ToDouble(primaryNode.Attribute(ThreeLevelNode.FullScore).Value);
                                //实际所得分数
                                double score = Convert.ToDouble(primaryNode.Attribute(ThreeLevelNode.Score).Value);

                                string markValue = primaryNode.Value;

                                sbResult.AppendLine(String.Format("ID：{0}", id));
                                if (!string.IsNullOrEmpty(markValue))
                                {
                                    // Same trim order as SetPrimaryNodeAttrVal: '\n' from both
                                    // ends first, then '\r'.
                                    sbResult.AppendLine(markValue.Trim(new char[] { '\n' }).Trim(new char[] { '\r' }));
                                }

                                // Only exact equality counts as correct, so a point with FullScore
                                // 0 and Score 0 is reported as correct. Any other positive score,
                                // including one above FullScore, is reported as partly correct;
                                // for example, full 2 with score 1. A score of zero or less is
                                // reported as wrong.
                                if (score == fullScore)
                                {
                                    sbResult.AppendLine(String.Format("【正确】---得分为：{0}", score));
                                }
                                else if (score > 0)
                                {
                                    sbResult.AppendLine(String.Format("【部分作答正确，满分{0}】---得分为：{1}", fullScore, score));
                                }
                                else
                                {
                                    sbResult.AppendLine(String.Format("【错误，满分{0}】---得分为：{1}", fullScore, score));
                                }
                            }
                            sbResult.AppendLine();
                            sbResult.AppendLine("******************结束评分文件：'" + fileName + "',解析方式：'" + ParseType + "'");
                        }
                    }



                    sbResult.Append(s2);
                    return sbResult.ToString();
                }

                else
                {
                    return xml;
                }
            }
            catch
            {
                // Any exception, including a null input failing in StringToXmlString, returns the
                // input as it came.
                return xml;
            }
        }

        /// <summary>
        /// 拆分详细评分数据
        /// </summary>
        /// <param name="str"></param>
        /// <param name="isXml"></param>
        /// <returns></returns>
        private static string[] StringToXmlString(string str, out bool isXml)
        {
            // The array stays all null when no '<XmlFile' is found; callers must check isXml
            // before using it.
            string[] result = new string[3];

            int ret = str.IndexOf("<XmlFile");
            isXml = false;
            if (ret != -1)
            {
                // Everything before the first '<XmlFile' is the prefix. It has '\n' trimmed from
                // both ends and then '\r'.
                result[0] = str.Substring(0, ret).Trim(new char[] { '\n' }).Trim(new char[] { '\r' });

                string tag = "</" + OneLevelNode.XmlFile + ">";
                // The block ends after the last '</XmlFile>'. For example, 'head\n<XmlFile
                // Score="5"></XmlFile>tail' gives prefix 'head', the block '<XmlFile
                // Score="5"></XmlFile>' and suffix 'tail'.
                int ret2 = str.LastIndexOf(tag);
                if (ret2 == -1)
                {
                    // With no closing tag the root is taken as self-closing. The block then ends
                    // after the last '/>' anywhere in the string.
                    tag = @"/>";
                    ret2 = str.LastIndexOf(@"/>");
                }


                if (ret2 != -1)
                {
                    ret2 += tag.Length;
                    result[2] = str.Substring(ret, ret2 - ret);
                    result[1] = str.Substring(ret2);

                }
                else
                {
                    // With no end marker at all, the rest of the string is the block and the
                    // suffix stays null.
                    result[2] = str.Substring(ret);
                }
                // isXml becomes true whenever the opening tag was found, even when the block later
                // fails to parse.
                isXml = true;
            }

            return result;
        }

        #endregion
    }
}
