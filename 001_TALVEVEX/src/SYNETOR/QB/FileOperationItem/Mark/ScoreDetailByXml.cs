/*
 * Builds the scoring-detail XML tree. The root is an XmlFile element with a total Score. It holds
 * one File element per answer file, and each File holds Point elements carrying ID, FullScore,
 * Flag, Score and a message text. XeFile creates the root, CreateFileNode adds file nodes to it,
 * and CreatePrimaryNode adds point nodes under a file node. SetPrimaryNodeAttrVal then fills each
 * point, ModifyFileFlag can mark a whole file, and ModifyScore overwrites the total. The small
 * constant classes hold the element, attribute and flag strings that ScoreDetailFormat reads back.
 */
using System.Xml.Linq;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.Welsavio12Quest;
using System.IO;
using System.Security;
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace SYNETOR.QB.FileOperationItem.Mark
{
    /// <summary>
    /// <File FileName="下午/123.xml">
    ///     <Point ID="1.a.1" Flag="NO">123<Point>
    ///</File>
    /// </summary>
    public class FileFlag
    {
        /// <summary>
        /// Values for a File element's Flag attribute. CreateFileNode starts every file at Normal,
        /// and ModifyFileFlag writes whatever string it is given.
        /// </summary>
        public const string Normal = "Normal";
        public const string NotExist = "NotExist";

        public const string Error = "Error";

        public const string SizeZero = "SizeZero";

        public const string SuperLarge = "SuperLarge";

        public const string InvalidHyperlink = "InvalidHyperlink";
    }
    public class NodeFlag
    {
        /// <summary>
        /// Flag values meant for Point elements; SetPrimaryNodeAttrVal takes the flag as a plain
        /// string, so nothing limits it to these two.
        /// </summary>
        public const string Normal = "Normal";
        public const string Error = "Error";
    }
    /// <summary>
    /// <File FileName="下午/123.xml">
    ///     <Point ID="1.a.1" Flag="NO">123<Point>
    ///</File>
    /// </summary>
    public class OneLevelNode
    {
        /// <summary>
        /// Root element name and its total-score attribute. ScoreDetailFormat finds the XML block
        /// inside a larger text by searching for this root's opening and closing tags.
        /// </summary>
        public const string XmlFile = "XmlFile";
        public const string Score = "Score";
    }
    /// <summary>
    /// <File FileName="下午/123.xml">
    ///     <Point ID="1.a.1" Flag="NO">123<Point>
    ///</File>
    /// </summary>
    public class TwoLevelNode
    {
        public const string File = "File";
        /// <summary>
        /// ParseType is only written when CreateFileNode gets a nonzero parseType, so readers must
        /// allow it to be missing.
        /// </summary>
        public const string ParseType = "ParseType";

        public const string FileName = "FileName";
        public const string Flag = "Flag";
    }

    /// <summary>
    /// <File FileName="下午/123.xml">
    ///     <Point ID="1.a.1" Flag="NO">123<Point>
    ///</File>
    /// </summary>
    public class ThreeLevelNode
    {
        /// <summary>
        /// ScoreDetailFormat reads ID and Flag as required attributes and parses FullScore and
        /// Score as doubles. A Point missing any of them makes that formatting fall back to the raw
        /// text.
        /// </summary>
        public const string Point = "Point";
        public const string ID = "ID";

        public const string Flag = "Flag";
        /// <summary>
        /// 满分
        /// </summary>
        public const string FullScore = "FullScore";
        /// <summary>
        /// 得分
        /// </summary>
        public const string Score = "Score";

    }

    /// <summary>
    /// 通过Xml记录评分详细内容
    /// </summary>
    public class ScoreDetailByXml
    {
        public XElement XeFile()
        {
            //1级节点:XmlFile
            XElement xeFile = new XElement(OneLevelNode.XmlFile);
            // The root starts at 0 and is detached; ModifyScore overwrites this attribute later.
            xeFile.SetAttributeValue(OneLevelNode.Score, 0);

            return xeFile;
        }
        public void ModifyScore(XElement xeRoot, double score)
        {
            xeRoot.SetAttributeValue(OneLevelNode.Score, score.ToString());
        }

        /// <summary>
        /// 创建文件节点
        /// </summary>
        /// <param name="xeRoot"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public XElement CreateFileNode(XElement xeRoot, string fileName, int parseType = 0)
        {
            XElement xe = new XElement(TwoLevelNode.File);
            // parseType 0 leaves out the ParseType attribute, 1 writes Com, and every other value
            // (for example 2 or -1) writes XML.
            if (parseType != 0)
            {
                string parseTypestr = parseType == 1 ? "Com" : "XML";
                xe.SetAttributeValue(TwoLevelNode.ParseType, parseTypestr);
            }
            xe.SetAttributeValue(TwoLevelNode.FileName, fileName);
            xe.SetAttributeValue(TwoLevelNode.Flag, FileFlag.Normal);

            // The node is both appended to xeRoot and returned, so the caller can add Point nodes
            // under it.
            xeRoot.Add(xe);

            return xe;
        }

        public XElement ModifyFileFlag(XElement xeRoot, string info, string flag)
        {
            // SetValue replaces all content of the element passed in, so any Point children
            // already under a file node are removed. ScoreDetailFormat then treats that node as a
            // file-level message.
            xeRoot.SetAttributeValue(TwoLevelNode.Flag, flag);
            xeRoot.SetValue(SpecialToNormalChar(info));
            return xeRoot;
        }

        public XElement CreatePrimaryNode(XElement xeRoot, IScorePointDefine spd, int ID)
        {

            XElement xe = new XElement(ThreeLevelNode.Point);
            xe.SetAttributeValue(ThreeLevelNode.ID, ID);

            // as yields null when the rule is not a ScoringRuleBase, and GetFullScore then writes
            // 0 as FullScore.
            ScoringRuleBase sBase = spd.GetScoringRule() as ScoringRuleBase;
            xe.SetAttributeValue(ThreeLevelNode.FullScore, GetFullScore(sBase));
            xeRoot.Add(xe);

            return xe;
        }

        public void SetPrimaryNodeAttrVal(XElement xeNode, string info, string flag, double score = 0)
        {

            xeNode.SetAttributeValue(ThreeLevelNode.Flag, flag);
            xeNode.SetAttributeValue(ThreeLevelNode.Score, score);
            // '\n' is trimmed from both ends first and '\r' second. So '\r\nabc\r\n' becomes
            // '\nabc', because the leading '\r' shields the '\n' behind it during the first pass.
            xeNode.SetValue(SpecialToNormalChar(info.Trim(new char[] { '\n' }).Trim(new char[] { '\r' })));
        }

        /// <summary>
        /// 将特殊字符转义
        /// </summary>
        /// <param name="info">文本内容</param>
        /// <returns></returns>
        private string SpecialToNormalChar(string info)
        {
            var tempxe = new XElement("info");

            tempxe.SetValue(info);

            // The text is put into a throwaway element so that XElement does the escaping. The
            // reader starts before that element, so MoveToContent must run before ReadInnerXml can
            // return the element's inner XML.
            var reader = tempxe.CreateReader();

            reader.MoveToContent();

            info = SecurityElement.Escape(info);
            // Returns the serialized inner text, so 'a<b&c' comes back as 'a&lt;b&amp;c'. Callers
            // store this through SetValue, so the node's Value holds the escaped form.
            return reader.ReadInnerXml();

        }

        /// <summary>
        /// A null rule gives 0. A single sub-rule gives that sub-rule's FullScoreOfScoringRule. An
        /// And rule with any other count gives its own FullScoreOfScoringRule, and an Or rule walks
        /// its sub-rules. Any other operator type with a sub-rule count other than one gives 0.
        /// </summary>
        public double GetFullScore(IScoringRule sRule)
        {
            double score = 0;
            if (sRule != null)
            {
                int ruleType = sRule.RuleOperType;
                var subRuleList = sRule.GetSubScoringRule();
                if (subRuleList.Count == 1)
                {
                    score = subRuleList[0].FullScoreOfScoringRule;
                }
                else if (ruleType == RuleOper.And)
                {
                    return sRule.FullScoreOfScoringRule;
                }
                else if (RuleOper.Or == ruleType)
                {
                    // The running value starts at -99, below any real score, so the first sub-rule
                    // always replaces it.
                    double scoreTmp = -99;
                    foreach (var item in subRuleList)
                    {
                        // The test uses each sub-rule's stored FullScoreOfScoringRule, but the
                        // value kept is that sub-rule's recursive GetFullScore. For example,
                        // stored values 2 then 5 first replace -99 with GetFullScore(first). The
                        // second sub-rule's result then replaces it only if 5 exceeds that first
                        // result.
                        if (scoreTmp < item.FullScoreOfScoringRule)
                        {
                            scoreTmp = GetFullScore(item);
                        }

                    }
                    score = scoreTmp;
                }
            }
            return score;
        }
    }
}
