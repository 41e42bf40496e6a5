/*
 * Answers a Word table row/column selection question through COM. The input must be a Word
 * _Document, the property key is matched case-insensitively against WordTableSelectRowColEnum, and
 * the result is a string answer whose ErrInfo reports an unrecognized key.
 */
using ComWord = Microsoft.Office.Interop.Word;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    /// <summary>
    /// 通过COM方式解析 选择列的参数类
    /// 所有属性在WordTableSelectRowColEnum中
    /// </summary>
    public class WordParseParamOfTableSelectRowColCom : AbstractWordParseParamOfTableSelectRowCol
    {
        /// <summary>
        /// 查找答案
        /// </summary>
        /// <param name="obj">单位Word数据，对于COM接口，传入使用Microsoft.Office.Interop.Word._Document类型</param>
        /// <param name="scoringResourcePath">扫描资源包，阳光评卷过程中解压出来的缓存路径</param>
        /// <returns>答案</returns>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            //获取Word类型
            ComWord._Document curDoc = obj as ComWord._Document;
            // Both a null obj and an object that is not a Word _Document end here, so the caller
            // gets an exception instead of an answer.
            if (curDoc == null)
            {
                throw new IllegalMarkParamException("WordParseParamOfTableSelectRowColCom", "不是要求的MSWord._Document类型");
            }

            //获取属性
            WordTableSelectRowColEnum getProp = WordTableSelectRowColEnum.NotSupport;
            try
            {
                // Enum.Parse also accepts numeric strings. A null, empty or unknown key throws and
                // falls back to NotSupport below.
                getProp = (WordTableSelectRowColEnum)Enum.Parse(typeof(WordTableSelectRowColEnum), this.OpvbKey.PropKey, true);//默认不区分大小写
            }
            catch (Exception)
            {
                getProp = WordTableSelectRowColEnum.NotSupport;
            }

            //生成返回值
            KsAnswerOfString ret = new KsAnswerOfString();            
            // An unparseable key is reported through ErrInfo on the returned answer rather than as
            // an exception.
            if (getProp == WordTableSelectRowColEnum.NotSupport)
            {
                ret.ErrInfo = "不支持的属性类型！";
                return ret;
            }

            return ret;
        }

    }
}
