/*
 * Holds the SmartArt lookup settings: node text, paragraph, which SmartArt and which node. The
 * constructor starts Para, SmartArtNum and SmartArtNodeNum at 1. Find stays null until set.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam
{
    public   abstract class AbstractWordParseParamOfSmartArt : AbstractFindParseParam
    {
        public AbstractWordParseParamOfSmartArt()
        {
            Para = 1;
            SmartArtNum = 1;
            SmartArtNodeNum = 1;
        }
        /// <summary>
        /// 节点文本
        /// </summary>
        public string Find { get; set; }
        /// <summary>
        /// 段落索引
        /// </summary>
        public int Para { get; set; }
        /// <summary>
        /// 第几个SmartArt
        /// </summary>
        public int SmartArtNum { get; set; }
        /// <summary>
        /// 第几个组织结构节点
        /// </summary>
        public int SmartArtNodeNum { get; set; }
    }
}
