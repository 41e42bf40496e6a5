/*
 * Builds a scoring rule tree from a MarkRuleGroup element by recursion. An element with element
 * children becomes a composite rule. A leaf becomes a single rule with a standard answer, a string
 * operator and a find parameter from the subclass's ParseFindParam. Missing numeric attributes
 * read as 0.
 */
using System;
using System.Linq;
using System.Xml;
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;
using TALVEVEX.DorsaLin.DorsaLinRule.StdAnswer;

namespace TALVEVEX.DorsaLin.DorsaLinRule
{
    /// <summary>
    /// 评分规则解析基类。评分规则节点（MarkRuleGroup）：
    /// 含子节点时为组合规则，LogicOper为And或Or，FullScore为组合分值，每个子节点为一条规则；
    /// 无子节点时为单一规则，其属性即查找参数（由子类解析），另有PropKey、StdAnswer、StdAnswerType、
    /// OperType、ValueType、CaseSensitive、IgnoreAllBlanks和FullScore。
    /// </summary>
    public abstract class ParseScoringRuleBase
    {
        /// <summary>
        /// 解析方式：1 Com，2 XML
        /// </summary>
        public int ParseType { get; set; }

        protected abstract IFindParseParam ParseFindParam(XmlElement xe);

        public IFindParseParam ConvertParseFindParam(XmlElement xe)
        {
            return ParseFindParam(xe);
        }

        public IScoringRule PaseSrXml(XmlElement markRuleGroup)
        {
            ScoringRuleBase rule = new ScoringRuleBase();
            // Read before branching, so composite groups carry their own full score as well as
            // leaves.
            rule.FullScoreOfScoringRule = GetDouble(markRuleGroup, XmlScoringResource.FullScore);
            // Only element children count; text, comment and whitespace nodes do not make a group
            // composite.
            var subNodes = markRuleGroup.ChildNodes.OfType<XmlElement>().ToList();
            if (subNodes.Count > 0)
            {
                string logicOper = markRuleGroup.GetAttribute(XmlScoringResource.LogicOper);
                rule.RuleOperType = ScoringConst.LogicOper_Or.Equals(logicOper, StringComparison.OrdinalIgnoreCase) ? RuleOper.Or : RuleOper.And;
                foreach (XmlElement subNode in subNodes)
                {
                    // Each child is parsed the same way, so groups nest to any depth.
                    rule.AddScoringRule(PaseSrXml(subNode));
                }
                // A composite returns before any standard answer, operator or find parameter is
                // read from its own attributes.
                return rule;
            }

            OpvbKey opvbKey = SetStdAnswer(markRuleGroup);
            // Only the standard answer is kept; the PropKey read into the key is not stored on the
            // rule.
            rule.StdAnswer = opvbKey.StdAnswer;
            rule.SrOperator = new StringOperatorParams()
            {
                OperType = (int)GetDouble(markRuleGroup, XmlScoringResource.OperType),
                ValueType = (int)GetDouble(markRuleGroup, XmlScoringResource.ValueType),
                CaseSensitive = !"false".Equals(markRuleGroup.GetAttribute(XmlScoringResource.CaseSensitive), StringComparison.OrdinalIgnoreCase),
                IgnoreAllBlanks = !"false".Equals(markRuleGroup.GetAttribute(XmlScoringResource.IgnoreAllBlanks), StringComparison.OrdinalIgnoreCase)
            };
            rule.FindParseParam = ParseFindParam(markRuleGroup);
            return rule;
        }

        /// <summary>
        /// 读取规则的属性键及标准答案；StdAnswerType为1时标准答案为逗号分隔的列表
        /// </summary>
        protected OpvbKey SetStdAnswer(XmlElement xe)
        {
            OpvbKey opvbKey = new OpvbKey() { PropKey = xe.GetAttribute(XmlScoringResource.PropKey) };
            // With no StdAnswer attribute the key has a null StdAnswer, unlike an empty attribute,
            // which gives an empty text answer.
            if (!xe.HasAttribute(XmlScoringResource.StdAnswer))
            {
                return opvbKey;
            }
            string stdAnswer = xe.GetAttribute(XmlScoringResource.StdAnswer);
            if (ScoringConst.StdAnswerType_List.Equals(xe.GetAttribute(XmlScoringResource.StdAnswerType)))
            {
                // StringSplitOptions.None keeps empty items, so a trailing separator adds an empty
                // entry to the list.
                opvbKey.StdAnswer = new StringListStdAnswer() { StdAnswerLst = stdAnswer.Split(new string[] { ScoringConst.StringSplitConst }, StringSplitOptions.None).ToList() };
            }
            else
            {
                opvbKey.StdAnswer = new OfficeStdAnswer() { StdAnswerText = stdAnswer };
            }
            return opvbKey;
        }

        private static double GetDouble(XmlElement xe, string name)
        {
            // A failed parse leaves value at 0, which is also what a missing attribute yields.
            double.TryParse(xe.GetAttribute(name), out double value);
            return value;
        }
    }
}
