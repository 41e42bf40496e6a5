/*
 * Implements a scoring rule that is either single, comparing one examinee answer with its standard
 * answer, or composite, holding sub-rules joined by And or Or. Each comparison is recorded in
 * ScoringDetail. Composite rules gather their details and descriptions from their sub-rules, so
 * the text of a whole tree comes from its leaves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using SYNETOR.QB.FileOperationItem.Mark;

namespace TALVEVEX.DorsaLin.DorsaLinRule.BaseClass
{
    /// <summary>
    /// 组合评分规则的逻辑运算
    /// </summary>
    public class RuleOper
    {
        public const int And = 1;
        public const int Or = 2;
    }

    /// <summary>
    /// 评分规则：单一规则比较考生答案与标准答案；组合规则按与/或组合子规则
    /// </summary>
    public class ScoringRuleBase : IScoringRule
    {
        /// <summary>
        /// Only used once AddScoringRule has made the rule composite.
        /// </summary>
        private readonly List<IScoringRule> subRules = new List<IScoringRule>();

        public ScoringRuleBase()
        {
            IsSingleSr = true;
        }

        public object KsAnsOperObject { get; set; }
        public string ScoringDetail { get; set; }
        public int RuleOperType { get; set; }
        public IScoringRuleOperator SrOperator { get; set; }
        public IStdAnswer StdAnswer { get; set; }
        public IFindParseParam FindParseParam { get; set; }
        public bool IsSingleSr { get; set; }
        public double FullScoreOfScoringRule { get; set; }

        public bool IsMatchRule(IKsAnswer ksAnswer)
        {
            // Any operator other than StringOperatorParams, including none, is replaced by a
            // default one.
            StringOperatorParams oper = SrOperator as StringOperatorParams ?? new StringOperatorParams();
            string ksText = ksAnswer == null ? null : ksAnswer.GetKsAnswerInfo();
            CompareResultInfo result;
            // A lookup error skips the comparison and marks the rule wrong, with the error text as
            // the explanation.
            if (ksAnswer is KsAnswerOfString && !string.IsNullOrEmpty(((KsAnswerOfString)ksAnswer).ErrInfo))
            {
                result = new CompareResultInfo() { Result = false, CompareDetails = ((KsAnswerOfString)ksAnswer).ErrInfo };
            }
            else if (ksAnswer is KsAnswerOfStringList)
            {
                result = StringCompareUtils.IsEqualStdAnswerLst(oper, (KsAnswerOfStringList)ksAnswer, StdAnswer);
            }
            else
            {
                result = StringCompareUtils.IsEqualStdAnswer(oper, ksText, StdAnswer);
            }

            // Overwritten on every call, so the detail describes the latest match only; for an
            // answer with an error, GetKsAnswerInfo puts the error text in the examinee-answer
            // slot.
            ScoringDetail = string.Format("考生答案：'{0}'；标准答案：'{1}'；{2}；结果：{3}",
                ksText, StdAnswer == null ? "" : StdAnswer.GetStdAnswerToString(), result.CompareDetails, result.Result ? "正确" : "错误");
            return result.Result;
        }

        public string GetScoringDetails()
        {
            if (IsSingleSr)
            {
                return ScoringDetail;
            }
            // Null or empty sub-details are dropped, leaving one line per sub-rule that has text.
            return string.Join(Environment.NewLine, subRules.Select(r => r.GetScoringDetails()).Where(s => !string.IsNullOrEmpty(s)));
        }

        public void AddScoringRule(IScoringRule sr)
        {
            // Adding the first sub-rule switches the rule to composite, after which GetDesc and
            // GetScoringDetails ignore its own operator and detail.
            IsSingleSr = false;
            subRules.Add(sr);
        }

        /// <summary>
        /// 单一规则返回只含自身的列表
        /// </summary>
        public List<IScoringRule> GetSubScoringRule()
        {
            return IsSingleSr ? new List<IScoringRule>() { this } : subRules;
        }

        public string GetDesc()
        {
            if (IsSingleSr)
            {
                return (FindParseParam == null ? "" : FindParseParam.GetFindParseParamToString()) + (SrOperator == null ? "" : SrOperator.GetScoringRuleOperDesc());
            }
            // Sub-rules A and B joined by Or read 'A 或 B'; any other RuleOperType uses ' 且 '.
            return string.Join(RuleOperType == RuleOper.Or ? " 或 " : " 且 ", subRules.Select(r => r.GetDesc()));
        }

        /// <summary>
        /// 应得分值，与评分详情XML中的满分一致
        /// </summary>
        public double GetFullScore()
        {
            return new ScoreDetailByXml().GetFullScore(this);
        }
    }
}
