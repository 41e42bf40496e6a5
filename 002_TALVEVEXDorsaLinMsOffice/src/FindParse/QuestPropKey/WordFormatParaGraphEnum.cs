/*
 * Declares WordFormatParaGraphEnum, 13 members from NotSupport at 0 to Alignment at 12.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum WordFormatParaGraphEnum
    {
        NotSupport = 0,
        /// <summary>
        /// LineSpacingRule_1 is 1 and LineSpacingRule is 2.
        /// </summary>
        LineSpacingRule_1,
        LineSpacingRule,
        LineUnitBefore,
        LineUnitAfter,
        ParaStyle,
        CharacterFirstIndent,
        CharacterLeftIndent,
        CharacterRightIndent,
        LineSpacing,
        DropCap_LinesToDrop,
        DropCap_DistanceFromText,
        Alignment
    }
}
