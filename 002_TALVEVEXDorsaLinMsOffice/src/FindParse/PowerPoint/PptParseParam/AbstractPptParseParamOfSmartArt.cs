using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam
{
    /// <summary>
    /// parampath\targetPath\OvTemplateParsePath\parseType\propKey\SlideNum,SmartArtNum,SmartArtNodeNum,SmartArtSubNodeNum,[find]
    /// </summary>
    public abstract class AbstractPptParseParamOfSmartArt : AbstractFindParseParam
    {
        /// <summary>
        /// 幻灯片序号
        /// </summary>
        public int SlideNum { get; set; }

        /// <summary>
        /// SmartArt序号
        /// </summary>
        public int SmartArtNum { get; set; }

        /// <summary>
        /// SmartArt节点序号
        /// </summary>
        public int SmartArtNodeNum { get; set; }

        /// <summary>
        /// SmartArt子节点序号
        /// </summary>
        public int SmartArtSubNodeNum { get; set; }

        /// <summary>
        /// find值
        /// </summary>
        public string Find { get; set; }
    }
}
