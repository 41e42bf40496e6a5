/*
 * Declares PptAnimationSettingEnum, animation values numbered from NotSupport = 0 in declaration
 * order. Shared prefixes such as MainSequence_ and AnimEffectOptions2_ group related members.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum PptAnimationSettingEnum
    {
        NotSupport = 0,
        HasAnimEffect,
        AnimBuildByLevelEffect,
        IsExistAnimOfTextFrame,
        /// <summary>
        /// 动画部分属性
        /// </summary>
        MainSequence_Direction,
        MainSequence_DisplayName,
        MainSequence_EffectType,
        MainSequence_RepeatCount,
        MainSequence_SoundEffect,
        MainSequence_BuildByLevelEffect,
        MainSequence_AfterEffect,
        MainSequence_TextUnitEffect,
        MainSequence_Amount,
        MainSequence_AnimateTextInReverse,
        MainSequence_TriggerType,
        MainSequence_ShapeText,

        AnimEffectNum,
        AnimationOrder,
        AnimationDisplayNameOrder,

        AnimEffect,
        AnimDirection,
        AnimDuration,
        AnimTriggerType,
        AnimSpeed,
        AnimTriggerDelayTime,
        AnimRotation,
        AnimEffectFilter,
        HasAnimEffectOfFind,
        IsQuitAnimEffectOfFind,
        /// <summary>
        /// AnimEffect2 through AnimDirection2 are separate members from AnimEffect, AnimDuration,
        /// AnimTriggerDelayTime, AnimTriggerType and AnimDirection above, each with its own number.
        /// </summary>
        AnimEffect2,
        AnimDuration2,
        AnimTriggerDelayTime2,
        AnimTriggerType2,
        AnimDirection2,
        /// <summary>
        /// 获取动画部分的属性
        /// </summary>
        AnimEffectProps,
        /// <summary>
        /// 获取动画行为的属性
        /// </summary>
        AnimEffectBehaviorsProps,
        /// <summary>
        /// 动画行为选项
        /// </summary>
        AnimEffectOptions2_BehaviorType,
        /// <summary>
        /// The RotationEffect and ScaleEffect members keep By, From, To and _All variants as
        /// distinct values, and their order fixes their numbers.
        /// </summary>
        AnimEffectOptions2_RotationEffect_By,
        AnimEffectOptions2_RotationEffect_From,
        AnimEffectOptions2_RotationEffect_To,
        AnimEffectOptions2_RotationEffect_All,
        AnimEffectOptions2_ScaleEffect_ByX,
        AnimEffectOptions2_ScaleEffect_ByY,
        AnimEffectOptions2_ScaleEffect_FromX,
        AnimEffectOptions2_ScaleEffect_FromY,
        AnimEffectOptions2_ScaleEffect_ToX,
        AnimEffectOptions2_ScaleEffect_ToY,
        AnimEffectOptions2_ScaleEffect_All,
        AnimEffect_FadeTextType,
        AnimEffect_FadeDelayTimePerc
    }
}
