/*
 * Delegates a custom lookup to a parser chosen by the custom type attribute on xeFindParams. The
 * factory returns a parser, which turns that same XML node into a concrete find parameter, and
 * that parameter's GetKsAnswer produces the result. xeFindParams must be assigned before
 * GetKsAnswer is called.
 */
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.QuestXmlParse;
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System.Xml;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    /// <summary>
    /// 元素查找参数（Com）
    /// </summary>
    public class WordParseParamOfCustomCom : AbstractFindParseParam
    {

        /// <summary>
        /// 参数数组节点
        /// </summary>
        public XmlElement xeFindParams = null;

        /// <summary>
        /// 获取查询结果
        /// </summary>
        /// <param name="obj">需查询的对象</param>
        /// <param name="scoringResourcePath">评分资源路径（为了处理种子题评分）</param>
        /// <returns></returns>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            //
            //  1. 用查询参数节点创建查询参数实现类
            //
            string cusType = xeFindParams.GetAttribute(XmlScoringResource.WepType);
            // Both codes are fixed, so only the attribute value changes which parser the factory
            // returns.
            int officeType = 1;
            int vbEnum = 1;
            
            var parObj = MsOfficeXmlSimpleFactory.GetParserByType(officeType, cusType, vbEnum);
            //
            // 2. 查询参数类查询计算题库对应的属性
            // 
            IKsAnswer ksAnswer = parObj.ConvertParseFindParam(xeFindParams).GetKsAnswer(obj, scoringResourcePath);
            return ksAnswer;
        }
    }
}
