/*
 * Declares the contract that wraps an examinee's raw answer into an IKsAnswer and describes the
 * parameters used to locate and parse it.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;

namespace TALVEVEX.DorsaLin.DorsaLinRule
{
    public interface IFindParseParam
    {
        /// <summary>
        /// 获取由ksAnswer封装过的考生答案
        /// </summary>
        /// <returns></returns>
        IKsAnswer GetKsAnswer(object obj, string scoringResourcePath);

        /// <summary>
        /// 返回用于查找解析考生原始答案的参数信息字符串
        /// </summary>
        /// <returns></returns>
        string GetFindParseParamToString();
    }
}
