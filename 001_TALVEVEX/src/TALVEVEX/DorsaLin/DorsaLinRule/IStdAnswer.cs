namespace TALVEVEX.DorsaLin.DorsaLinRule
{
    /// <summary>
    /// 评分规则中定义的标准答案基本信息
    /// </summary>
    public interface IStdAnswer
    {
        /// <summary>
        /// 得到表述标准要求的字符串
        /// </summary>
        /// <returns></returns>
        string GetStdAnswerToString();
    }
}
