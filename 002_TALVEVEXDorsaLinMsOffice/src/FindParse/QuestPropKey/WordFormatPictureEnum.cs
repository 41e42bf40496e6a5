/*
 * Declares WordFormatPictureEnum, 18 members numbered 0 to 17 in written order.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum WordFormatPictureEnum
    {
        /// <summary>
        /// NotSupport is 0, the default of an unassigned value; ParaStyle, the last member, is 17.
        /// </summary>
        NotSupport = 0,
        PicWidth_CM,
        PicHeight_CM,
        PicSize_CM,
        PicAlignment,
        GroupItemType,
        PicStyle,
        MultipleShapeAlign,
        ShapeCount,
        ShapeLockAnchorCount,
        LockAspectRatioCount,
        ShapeCountBySize,
        PicKeepWithNext,
        PicNextText,
        WrapFormat,
        ReflectionType,
        PicVisible,
        ParaStyle
    }
}
