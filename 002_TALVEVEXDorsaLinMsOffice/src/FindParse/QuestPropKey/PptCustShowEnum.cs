/*
 * Declares PptCustShowEnum with NotSupport = 0 as its default and later members numbered by
 * declaration order.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum PptCustShowEnum
    {
        NotSupport=0,
        /// <summary>
        /// 幻灯片放映是否存在
        /// </summary>
        IsExists,
        /// <summary>
        /// 自定义放映的幻灯片数量
        /// </summary>
        CustShowSlideNum,
        CustShowSlideIDsLst,
        CustShowSlideOrderLst,
        /// <summary>
        /// 放映方式
        /// </summary>
        SlideShowName,
        /// <summary>
        /// SlideShowName is 5 and the three ShowOptions_ members are 6, 7 and 8, plain consecutive
        /// values rather than combinable flags.
        /// </summary>
        ShowOptions_LoopContinueUntilEsc,
        ShowOptions_ShowWithoutNarr,
        ShowOptions_ShowWithoutAnima,
        UsingTimingIfPresent,
        /// <summary>
        /// 幻灯片放映类型
        /// </summary>
        SlideShowType,
        SlideShowManualAdvance,
        /// <summary>
        /// 幻灯片放映范围类型
        /// </summary>
        SlideShowRangeType,
        PointerColor
    }
}
