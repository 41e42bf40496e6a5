namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    /// <summary>
    ///工作簿
    /// </summary>
    public enum ExcelWorkbookEnum
    {
        /// <summary>
        /// Counting from NotSupport = 0, IsExistFile is 1 and WpsReadingLayout is 7; reordering
        /// renumbers them.
        /// </summary>
        NotSupport = 0,
        /// <summary>
        /// 是否存在指定的文件名
        /// </summary>
        IsExistFile,
        /// <summary>
        /// 是否存在指定的工作表
        /// </summary>
        IsExistSheet,
        Theme,
        CustomDocumentProperties,
        PackageProperties,
        IsPassWord,
        WpsReadingLayout
    }
}
