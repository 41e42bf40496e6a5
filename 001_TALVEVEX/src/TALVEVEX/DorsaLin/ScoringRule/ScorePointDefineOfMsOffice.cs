/*
 * Scores one point by walking its rule tree. Single rules fetch the examinee answer through their
 * find parameter and compare it. And groups need every sub-rule to match, and Or groups score
 * their best sub-rule.
 */
using System.Linq;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;
using TALVEVEX.DorsaLin.Welsavio12Quest;

namespace TALVEVEX.DorsaLin.ScoringRule
{
    /// <summary>
    /// Office评分要点：按评分规则的查找参数取考生答案，与标准答案比较，满足得满分，否则0分
    /// </summary>
    public class ScorePointDefineOfMsOffice : IScorePointDefine
    {
        public IScoringRule ScoringRule { get; set; }

        public string ScorePointName { get; set; }

        public string ScorePointType { get; set; }

        public IScoringRule GetScoringRule()
        {
            return ScoringRule;
        }

        public double GetScore(object obj, string scoringResourcePath)
        {
            return GetScore(ScoringRule, obj, scoringResourcePath);
        }

        /// <summary>
        /// 单一规则及与组合满足时得其分值；或组合取子规则中的最高得分
        /// </summary>
        private double GetScore(IScoringRule rule, object obj, string scoringResourcePath)
        {
            if (!rule.IsSingleSr && rule.RuleOperType == RuleOper.Or)
            {
                // Or groups take the best score: if sub-rules worth 2 and 3 both match the result
                // is 3, and if only the first matches it is 2. With no sub-rules the point scores
                // 0.
                return rule.GetSubScoringRule().Select(r => GetScore(r, obj, scoringResourcePath)).DefaultIfEmpty(0).Max();
            }
            return IsMatch(rule, obj, scoringResourcePath) ? rule.GetFullScore() : 0;
        }

        private bool IsMatch(IScoringRule rule, object obj, string scoringResourcePath)
        {
            rule.KsAnsOperObject = obj;
            if (rule.IsSingleSr)
            {
                return rule.IsMatchRule(rule.FindParseParam.GetKsAnswer(obj, scoringResourcePath));
            }
            // All sub-rules are evaluated before combining, with no short-circuit, so each one's
            // ScoringDetail is refreshed for the details report.
            var results = rule.GetSubScoringRule().Select(r => IsMatch(r, obj, scoringResourcePath)).ToList();
            return rule.RuleOperType == RuleOper.Or ? results.Any(r => r) : results.All(r => r);
        }

        public string GetScoreDetails()
        {
            return ScoringRule == null ? "" : ScoringRule.GetScoringDetails();
        }
    }
}
