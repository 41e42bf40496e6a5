namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    /// <summary>
    /// SubTotalDataShowPosition is 4, the highest value; the other three checks are 1 to 3.
    /// </summary>
    public enum ExcelSubtotalEnu
    {
        NotSupport = 0,
        /// <summary>
        /// 汇总项
        /// </summary>
        SummaryItem,
        /// <summary>
        /// 汇总方式
        /// </summary>
        SummaryWay,
        /// <summary>
        /// 分类字段
        /// </summary>
        CategoryField,
        /// <summary>
        /// 分类汇总行数据显示在汇总行下方
        /// </summary>
        SubTotalDataShowPosition
    }
}
