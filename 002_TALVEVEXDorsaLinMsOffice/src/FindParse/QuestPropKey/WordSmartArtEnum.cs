/*
 * Declares WordSmartArtEnum, 20 members numbered 0 to 19 in written order.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum WordSmartArtEnum
    {
        /// <summary>
        /// NotSupport is 0, the default of an unassigned value.
        /// </summary>
        NotSupport = 0,
        /// <summary>
        /// Each later member's number depends on its position, so inserting one here shifts all the
        /// rest.
        /// </summary>
        SmartArtTexture,
        IsExistsSmartArt,
        SmartArtLayout,
        SmartArtNodeText,
        SmartArtQuickStyle,
        SmartArtColor,
        SmartArtNodeCount,
        SmartArtSubNodeCount,
        SmartArtNodeFontSize,
        SmartArtNodeFontBold,
        SmartArtSubNodeFontSize,
        SmartArtNodeFindSubTextColor,
        SmartArtSubNodeFontName,
        SmartArtNodeFontName,
        SmartArtCustomAttr,
        SmartArtNodeCustomAttr,
        SmartArtNodeTextCustomAttr,
        SmartArtShapeCustomAttr,
        WrapFormat
    }
}
