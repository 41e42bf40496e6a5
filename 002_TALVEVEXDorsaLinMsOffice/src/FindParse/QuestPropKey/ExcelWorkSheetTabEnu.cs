namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    /// <summary>
    /// 工作表标签
    /// </summary>
    public enum WorkSheetTabEnu
    {
        NotSupport = 0,
        /// <summary>
        /// 第SheetNum个工作表的名称
        /// </summary>
        WookbookNum,
        /// <summary>
        /// 工作表的显示顺序
        /// </summary>
        WookbookLst,
        /// <summary>
        /// 工作表是否存在
        /// </summary>
        Wookbook,
        WorkSheetTabColor,
        IsHide,
        DisplayGridlines,
        DisplayHeadings,
        DisplayWorkbookTabs,
        ActivateSheetName
    }

    /// <summary>
    /// 工作表或图表工作表标签
    /// </summary>
    public enum WorkOrChartSheetTabEnu
    {
        NotSupport = 0,
        WookbookName,
        Wookbook,
        /// <summary>
        /// 普通工作表或图表工作表
        /// </summary>
        WookbookType,
        SheetTabColor,
        WookbookNum
    }
}
