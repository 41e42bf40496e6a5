 
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    /// <summary>
    /// There are sixteen checks, numbered 1 to 16 after NotSupport, with PageBreaks at 15 and
    /// Margin at 16. A new member goes after Margin to keep the existing numbers; the blank lines
    /// between members do not affect them.
    /// </summary>
    public enum ExcelPageSetupEnum
    {
        NotSupport = 0,
        /// <summary>
        /// 纸张大小 
        /// </summary>
        PaperSize,
        /// <summary>
        /// 纸张方向 
        /// </summary>
        PaperOrientation,
        /// <summary>
        /// 指定在页宽
        /// </summary>
        FitToPagesWide,
        /// <summary>
        /// 指定在页长
        /// </summary>
        FitToPagesTall,
        /// <summary>
        /// 水平方向是否居中
        /// </summary>
        CenterHorizontally,
        /// <summary>
        /// 垂直方向是否居中
        /// </summary>
        CenterVertically,
        /// <summary>
        /// 打印区域
        /// </summary>
        PrintArea,
        /// <summary>
        /// 顶端标题行
        /// </summary>
        PrintTitleRows,
        /// <summary>
        /// 左端区域行
        /// </summary>
        PrintTitleColumns,
        /// <summary>
        /// 页眉
        /// </summary>
        Header,
        /// <summary>
        /// 页脚
        /// </summary>
        Footer,
        /// <summary>
        /// 打印缩放
        /// </summary>
        Zoom,
        /// <summary>
        /// 页眉边距
        /// </summary>
        HeaderMargin,
        /// <summary>
        /// 页脚边距
        /// </summary>
        FooterMargin,

        /// <summary>
        /// 分页符
        /// </summary>
        PageBreaks,

        /// <summary>
        /// 边距
        /// </summary>
        Margin
    }
}
