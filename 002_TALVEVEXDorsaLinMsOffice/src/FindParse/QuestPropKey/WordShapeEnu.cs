/*
 * Declares WordShapeEnu with two members: NotSupport at 0 and ShapeAttr at 1.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum WordShapeEnu
    {
        NotSupport = 0,
        ShapeAttr
    }
}
