/*
 * Declares PptParsePropsEnum: NotSupport = 0, then six values numbered 1 to 6 in declaration
 * order.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum PptParsePropsEnum
    {
        NotSupport=0,
        PptShapePropValsByTextOrType,
        PptShapePropValsByPlaceholderFormatType,
        PptShapePropValsByTextOrTypeOrPhType,
        EffectPropValuesOfPpt,
        PresentationPropValuesOfPpt,
        PptSlidePropValuesOfPpt

    }
}
