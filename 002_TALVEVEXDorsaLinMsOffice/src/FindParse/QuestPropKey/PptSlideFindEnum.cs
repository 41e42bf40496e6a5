/*
 * Names the properties the slide-find readers accept, parsed case-insensitively from the key text.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum PptSlideFindEnum
    {
        NotSupport = 0,
        SlideFontSize,
        /// <summary>
        /// Names beginning with SlidePart make the Open XML reader pick the run that holds the
        /// found text.
        /// </summary>
        SlidePartFontSize,
        SlideFontName,
        Spacing,
        SlideFontName_FarEast,
        FontOrientation,
        SlidePartFontName,
        SlidePartFontName_FarEast,
        SlidePartFontUnderline,
        SlidePartFontShadow,
        SlidePartFontBold,
        SlideFontColor,
        SlidePartFontColor,
        SlideParaAlignment,
        SlideFontBold,
        SlideParaIndentLevel
    }
}
