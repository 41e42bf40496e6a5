/*
 * Declares WordDocumentEnum, 28 members numbered 0 to 27 in written order with NotSupport first.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum WordDocumentEnum
    {
        /// <summary>
        /// NotSupport is 0 and so the default of any unassigned value.
        /// </summary>
        NotSupport = 0,
        /// <summary>
        /// Member names keep their mixed casing, such as InSertExcel, and a case-sensitive name
        /// lookup needs that exact form.
        /// </summary>
        InSertExcel,
        MailMergeFile,
        InSertMERGEFIELD,
        GetAllFieldCode,
        FindFieldCodeCount,
        GetOfficeMath,
        GetAllHeaderFieldCode,
        GetAllHeaderInnerText,
        PageNumberAtMarginPosition,
        GetAllFooterFieldCode,
        GetAllFooterInnerText,
        GetHeaderFirstJustification,
        PageFind,
        CoverFindAllAndNot,
        FindSectionType,
        FindStyleName,
        FindHyperlinkAddress,
        FindFootnoteReference,
        DocumentTheme,
        PackageProperties,
        SdtBlockAbstract,
        SdtBlockText,
        SdtAliasLst,
        StyleLockStylesPart,
        ParaTitleFind,
        ParaTitleOnlyFind,
        ParaTitleNotFont
    }
}
