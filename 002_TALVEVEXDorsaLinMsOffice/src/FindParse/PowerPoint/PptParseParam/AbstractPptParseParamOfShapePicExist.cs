/*
 * Parameters for checking a picture on a slide, located by SlideNum and PicFrame. Neither has a
 * default, so both start at 0.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam
{
    public abstract class AbstractPptParseParamOfShapePicExist : AbstractFindParseParam
    {
        public int SlideNum { get; set; }
        
        /// <summary>
        /// 文本框位置
        /// </summary>
        public int PicFrame { get; set; }
    }
}
