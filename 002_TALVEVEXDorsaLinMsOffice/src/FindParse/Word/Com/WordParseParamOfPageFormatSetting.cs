/*
 * Reads one page setup property of a Word document by its name and returns the value as text; the
 * name comes from OpvbKey.PropKey, so any readable PageSetup property can be checked without code
 * for each property.
 */
using System;
using System.Reflection;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    /// <summary>
    /// 页面格式设置（Com）：属性键即文档页面设置（PageSetup）的属性名
    /// </summary>
    public class WordParseParamOfPageFormatSetting : AbstractWordParseParamOfPageFromatSetting
    {
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // An object that is not a document throws before the try block, so it never becomes an
            // ErrInfo answer.
            Microsoft.Office.Interop.Word._Document doc = obj as Microsoft.Office.Interop.Word._Document;
            if (doc == null)
            {
                throw new IllegalMarkParamException("WordParseParamOfPageFormatSetting", "不是要求的MSWord._Document类型");
            }
            KsAnswerOfString ksAnswer = new KsAnswerOfString();
            try
            {
                object pageSetup = doc.PageSetup;
                // A null property value becomes an empty string.
                ksAnswer.KsAnswerTxt = Convert.ToString(pageSetup.GetType().InvokeMember(this.OpvbKey.PropKey, BindingFlags.GetProperty, null, pageSetup, null));
            }
            catch (Exception)
            {
                ksAnswer.ErrInfo = "不支持的属性类型！";
            }
            return ksAnswer;
        }
    }
}
