/*
 * Internal class with no members; despite its name it is a class, not an enum.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    internal class MsExcelPropKeyEnum
    {
    }
}
