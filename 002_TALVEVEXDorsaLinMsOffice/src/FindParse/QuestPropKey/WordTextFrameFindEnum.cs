/*
 * Declares WordTextFrameFindEnum, 32 members numbered 0 to 31 in written order.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum WordTextFrameFindEnum
    {
        /// <summary>
        /// NotSupport is 0, the default of an unassigned value.
        /// </summary>
        NotSupport = 0,
        /// <summary>
        /// Only NotSupport has an explicit value, and each later number follows position, so
        /// inserting a member here shifts all those after it, for example LockAnchor from 31 to 32.
        /// </summary>
        PresetTextWrap,
        GetCanvasText,
        IsExists,
        Content,
        Height,
        Left,
        MarginAll,
        ShapeCustomAttr,
        FindTextStyle,
        FindShapeStyle,
        Points,
        Font,
        ColorIndex,
        Bold,
        Italic,
        Underline,
        TextOrientation,
        ShapeFillForeColor,
        AutoShapeType,
        SectionNumber,
        ParaNumberStyle,
        FontColor,
        LineUnitBefore,
        LineUnitAfter,
        ParaStyle,
        CharacterFirstIndent,
        Alignment,
        HorizontalPositionRelativeToPage,
        TextPositionRelativeToPage,
        WrapFormat,
        LockAnchor
    }
}
