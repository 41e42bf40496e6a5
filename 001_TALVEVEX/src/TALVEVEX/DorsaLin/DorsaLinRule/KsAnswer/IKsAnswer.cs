namespace TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer
{
    /// <summary>
    /// 考生原始答案（如单元格内容、内容格式）的包装与信息描述
    /// </summary>
    public interface IKsAnswer
    {
        /// <summary>
        /// 得到给考生答案的字符串描述
        /// </summary>
        /// <returns></returns>
        string GetKsAnswerDesc();

        /// <summary>
        /// 得到整个考生答案的字符串描述
        /// </summary>
        /// <returns></returns>
        string GetKsAnswerInfo();
    }
}
