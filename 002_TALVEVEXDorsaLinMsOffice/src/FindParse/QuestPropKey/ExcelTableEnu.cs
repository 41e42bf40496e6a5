namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    /// <summary>
    /// Excel 表
    /// </summary>
    public enum ExcelTableEnu
    {
        /// <summary>
        /// ExcelTableStyle is 2 and ExcelTableName is 4 here, against 25 and 26 in
        /// ExcelParaFindEnum.
        /// </summary>
        NotSupport = 0,
        /// <summary>
        /// 查找表名称
        /// </summary>
        FndTable,
        /// <summary>
        /// 表格式
        /// </summary>
        ExcelTableStyle,
        //是否自定义列
        ColAutoFilter,
        ExcelTableName,
        /// <summary>
        /// 表结果范围
        /// </summary>
        ExcelTableRange,
        /// <summary>
        /// 累加行可见性属性
        /// </summary>
        ExcelTableShowHeaders
    }

}
