/*
 * Abstract parameter holder that adds a Find string and three integer settings to
 * AbstractFindParseParam.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;


namespace SYNETOR.QB.FileOperationItem.Mark.MsOffice.Common
{
    public abstract class AbstractParseParamOfCommon : AbstractFindParseParam
    {
        /// <summary>
        /// Para and Count start at 1, while SectionsNum stays at 0.
        /// </summary>
        public AbstractParseParamOfCommon()
        {
            Para = 1;
            Count = 1;
        }

        public string Find { get; set; }

        public int Para { get; set; }

        public int Count { get; set; }

        public int SectionsNum { get; set; }
    }
}
