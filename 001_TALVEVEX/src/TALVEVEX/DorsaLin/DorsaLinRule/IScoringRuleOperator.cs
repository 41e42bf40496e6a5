/*
 * Declares a scoring-rule operator that supplies its own description text.
 */
namespace TALVEVEX.DorsaLin.DorsaLinRule
{
    /// <summary>
    /// 评分规则中的运算符
    /// </summary>
    public interface IScoringRuleOperator
    {
        string GetScoringRuleOperDesc();
    }
}
