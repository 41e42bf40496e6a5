/*
 * Base for the parameters that locate an examinee's answer in an opened document. Subclasses
 * implement GetKsAnswer over the object they are handed, using the PropKey and standard answer in
 * OpvbKey and eight free-form Define fields.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;

namespace TALVEVEX.DorsaLin.DorsaLinRule.BaseClass
{
    /// <summary>
    /// 查找解析考生答案的参数基类
    /// </summary>
    public abstract class AbstractFindParseParam : IFindParseParam
    {
        /// <summary>
        /// 评分规则的属性键及标准答案
        /// </summary>
        public OpvbKey OpvbKey { get; set; }

        /// <summary>
        /// 扩展定义，含义由各查找参数自行解释
        /// </summary>
        public string Define1 { get; set; }
        public string Define2 { get; set; }
        public string Define3 { get; set; }
        public string Define4 { get; set; }
        public string Define5 { get; set; }
        public string Define6 { get; set; }
        public string Define7 { get; set; }
        public string Define8 { get; set; }

        public abstract IKsAnswer GetKsAnswer(object obj, string scoringResourcePath);

        public virtual string GetFindParseParamToString()
        {
            // Feeds rule descriptions: a subclass named X with PropKey k shows as X[k], and
            // without an OpvbKey it shows as X alone.
            return GetType().Name + (OpvbKey == null ? "" : "[" + OpvbKey.PropKey + "]");
        }
    }

    /// <summary>
    /// 评分规则的属性键（考生答案取哪个属性）及标准答案
    /// </summary>
    public class OpvbKey
    {
        public string PropKey { get; set; }

        public IStdAnswer StdAnswer { get; set; }
    }
}
