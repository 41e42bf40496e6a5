/*
 * Holds the section, header/footer and text-frame indices for page-setup lookups. The constructor
 * starts all three at 1, so an instance with no further setup selects index 1 of each.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam
{
    public abstract class AbstractWordParseParamOfPageSetup : AbstractFindParseParam
    {
        public AbstractWordParseParamOfPageSetup()
        {
            SectionsNum = 1;
        
            HeaderFooterIndex = 1;
           
            Find_TextFrameNum = 1;
        }
        /// <summary>
        /// 节索引
        /// </summary>
        public int SectionsNum { get; set; }
        /// <summary>
        /// 页眉页脚索引
        /// </summary>
        public int HeaderFooterIndex { get; set; }

        public int Find_TextFrameNum { get; set; }
    }
}
