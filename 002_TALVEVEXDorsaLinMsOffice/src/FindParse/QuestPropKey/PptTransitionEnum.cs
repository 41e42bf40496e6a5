/*
 * Declares PptTransitionEnum, numbered in written order from 0 at NotSupport to 16 at
 * Play_ShowWhenStopped.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum PptTransitionEnum
    {
        /// <summary>
        /// NotSupport is the enum's default value.
        /// </summary>
        NotSupport = 0,
        Layout,
        CustomLayout,
        FillType,
        BgFillAttr,
        FillTransparency,
        GradientColorType,
        Show_EntryEffect,
        PresetTexture,
        PresetGradientType,
        BackgroundStyle,
        SlideBackColor,
        SlideForeColor,
        SlideDisplayMasterShapes,
        TemplateName,
        GradientPath,
        Play_ShowWhenStopped
    }
}
