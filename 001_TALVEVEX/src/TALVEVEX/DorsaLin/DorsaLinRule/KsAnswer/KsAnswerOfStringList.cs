/*
 * Holds a list answer, which IsMatchRule passes whole to the list comparison.
 */
using System.Collections.Generic;

namespace TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer
{
    /// <summary>
    /// 列表形式的考生答案
    /// </summary>
    public class KsAnswerOfStringList : IKsAnswer
    {
        public List<string> LstResult { get; set; } = new List<string>();

        public string GetKsAnswerDesc()
        {
            return "考生答案列表";
        }

        public string GetKsAnswerInfo()
        {
            // The list a, b gives a|b, and an empty list gives an empty string.
            return string.Join("|", LstResult);
        }
    }
}
