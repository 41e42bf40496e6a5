namespace SYNETOR.QB.FileOperationItem.Mark.MsOffice.FindParse.PowerPoint.PptParseParam
{
    /// <summary>
    /// Base for slide-property lookups. Unset numbers stay 0 and Find stays null, and nothing here
    /// checks ranges, so the code that consumes these values must handle those defaults.
    /// </summary>
    public abstract class AbstractPptParseParamOfParseProps : TALVEVEX.DorsaLin.DorsaLinRule.BaseClass.AbstractFindParseParam
    {
        
        /// <summary>
        /// 幻灯片的页号
        /// </summary>
        public int SlideNum { get; set; }
        

        /// <summary>
        /// 查找参数
        /// </summary>
        public string Find { get; set; }

        /// <summary>
        /// 节号
        /// </summary>
        public int SectionNum { get; set; }
        

        /// <summary>
        /// 形状号
        /// </summary>
        public int ShapeNum { get; set; }

        /// <summary>
        /// 计数变量
        /// </summary>
        public int Count { get; set; }
        
    }
}
