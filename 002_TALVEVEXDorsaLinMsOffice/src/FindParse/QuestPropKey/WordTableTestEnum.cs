/*
 * Declares WordTableTestEnum, eight members from NotSupport at 0 to InsideLineWidth at 7.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum WordTableTestEnum
    {
        NotSupport = 0,
        TableStyle,
        OutsideLine_ThemeColor,
        OutsideLineStyle,
        OutsideLineWidth,
        InsideLine_ThemeColor,
        InsideLineStyle,
        InsideLineWidth
    }
}
