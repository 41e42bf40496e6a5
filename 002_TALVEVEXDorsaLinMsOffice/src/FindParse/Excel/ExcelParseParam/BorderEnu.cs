/*
 * Declares BorderEnu, nine border names valued 0 (XlInBorder) to 8 (xledgetop) in declaration
 * order, with their mixed casing kept.
 */
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam
{
    public enum BorderEnu
    {
        XlInBorder,
        xlInsideHorizontal,
        xlinsidevertical,
        xldiagonaldown,
        xldiagonalup,
        xledgebottom,
        xledgeleft,
        xledgeright,
        xledgetop
    }
}
