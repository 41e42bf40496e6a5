/*
 * Parameters for slide-body lookups. The constructor defaults SlideNum and SectionNum to 1, so an
 * unset instance targets the first slide and the out-of-section range.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam
{
    public abstract class AbstractPptParseParamOfBody : AbstractFindParseParam
    {
        public AbstractPptParseParamOfBody()
        {
            this.SlideNum = 1;
            this.SectionNum = 1;
        }

        public int SlideNum { get; set; }

        public string Find { get; set; }

        /// <summary>
        /// 节序号 考虑到节外幻灯片数量不好统一 首张幻灯片区分节内与节外 1表示节外 2表示第一节 3表示第二节 依次递推
        /// </summary>
        public int SectionNum { get; set; }
    }
}
