/*
 * Adds no members to the shared parse-parameter base; it only gives page-format parameters a type
 * of their own.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam
{
    public abstract   class AbstractWordParseParamOfPageFromatSetting: AbstractFindParseParam
    {
        public AbstractWordParseParamOfPageFromatSetting()
        {
        }
    }
}
