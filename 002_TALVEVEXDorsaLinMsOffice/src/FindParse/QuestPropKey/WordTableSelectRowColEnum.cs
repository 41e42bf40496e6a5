/*
 * Declares WordTableSelectRowColEnum, whose one member, NotSupport, is 0.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum WordTableSelectRowColEnum
    {
        NotSupport = 0
    }
}
