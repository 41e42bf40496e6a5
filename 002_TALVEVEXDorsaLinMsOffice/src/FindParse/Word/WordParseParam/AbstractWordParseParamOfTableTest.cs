/*
 * Adds nothing to AbstractWordParseParamOfTable; it only gives table-test parameters a distinct
 * type.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam
{
   public abstract class AbstractWordParseParamOfTableTest: AbstractWordParseParamOfTable
    {
    }
}
