/*
 * Pairs a comparison outcome with its explanation, which IsMatchRule writes into the rule's detail
 * text; OperTypeEnum names two ScoringConst comparison codes.
 */
namespace TALVEVEX.DorsaLin.CommonUtils
{
    /// <summary>
    /// 比较结果及说明
    /// </summary>
    public class CompareResultInfo
    {
        public bool Result { get; set; }

        public string CompareDetails { get; set; }
    }

    /// <summary>
    /// 比较运算方式
    /// </summary>
    public class OperTypeEnum
    {
        public const int Equal = ScoringConst.Compare_Equal;
        public const int Include = ScoringConst.Compare_Contains;
    }
}
