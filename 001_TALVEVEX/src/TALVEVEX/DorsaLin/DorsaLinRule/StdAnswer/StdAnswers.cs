/*
 * Provides the standard answer forms a rule can hold: one text, a list of texts, and a key-value
 * form whose text is always empty.
 */
using System.Collections.Generic;

namespace TALVEVEX.DorsaLin.DorsaLinRule.StdAnswer
{
    /// <summary>
    /// 单条文本标准答案
    /// </summary>
    public class OfficeStdAnswer : IStdAnswer
    {
        public string StdAnswerText { get; set; }

        public string GetStdAnswerToString()
        {
            return StdAnswerText;
        }
    }

    /// <summary>
    /// 列表标准答案，任一项或全部项参与比较
    /// </summary>
    public class StringListStdAnswer : IStdAnswer
    {
        public List<string> StdAnswerLst { get; set; } = new List<string>();

        public string GetStdAnswerToString()
        {
            // Shown joined with '|', whatever separator was used to split the list when it was
            // parsed.
            return string.Join("|", StdAnswerLst);
        }
    }

    /// <summary>
    /// 键值对列表标准答案（比较暂不支持）
    /// </summary>
    public class KeyPairListStdAnswer : IStdAnswer
    {
        public string GetStdAnswerToString()
        {
            return string.Empty;
        }
    }
}
