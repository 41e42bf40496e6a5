/*
 * Holds a text answer read from an examinee file, with an optional description and an error that,
 * when set, replaces the answer.
 */
namespace TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer
{
    /// <summary>
    /// 字符串形式的考生答案："true"/"false"、属性值或以"|"连接的列表
    /// </summary>
    public class KsAnswerOfString : IKsAnswer
    {
        /// <summary>
        /// 考生答案
        /// </summary>
        public string KsAnswerTxt { get; set; }

        /// <summary>
        /// 答案说明
        /// </summary>
        public string KsAnswerDescription { get; set; }

        /// <summary>
        /// 查找答案时的错误信息，为空表示正常
        /// </summary>
        public string ErrInfo { get; set; }

        /// <summary>
        /// 所查属性的描述
        /// </summary>
        public string Memo { get; set; }

        public string GetKsAnswerDesc()
        {
            // Memo is used only when the description is null; an empty description is returned as
            // is.
            return KsAnswerDescription ?? Memo;
        }

        public string GetKsAnswerInfo()
        {
            return string.IsNullOrEmpty(ErrInfo) ? KsAnswerTxt : ErrInfo;
        }
    }
}
