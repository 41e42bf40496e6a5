/*
 * NotSupport is 0, the default value; BorderSize follows as 1.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum ExcelBorderEnu
    {
        NotSupport = 0,
        BorderSize
    }
}
