/*
 * Builds the parameter for a generic COM rule from the rule's XML attributes; it is always a
 * ParseParamOfCommonCom, with no factory or ParseType choice.
 */
using System.Xml;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.MsOffice;

namespace SYNETOR.QB.FileOperationItem.Mark.MsOffice.Common
{
    /// <summary>
    /// 公共类评分规则：按属性链读取Office对象的属性，只有Com方式
    /// </summary>
    public class ParseScoringOfCommon : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            ParseParamOfCommonCom common = new ParseParamOfCommonCom();
            // Para and Count are assigned only when SetFindParam returns nonzero, so a zero result
            // leaves the defaults of ParseParamOfCommonCom in place.
            int para = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Para));
            if (para != 0)
            {
                common.Para = para;
            }
            int count = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Count));
            if (count != 0)
            {
                common.Count = count;
            }
            // SectionsNum, by contrast, is assigned even when zero. Only Define1, 2, 3 and 5 are
            // read.
            common.SectionsNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SectionsNum));
            common.Find = xe.GetAttribute(XmlScoringResource.Find);
            common.Define1 = xe.GetAttribute(XmlScoringResource.Define1);
            common.Define2 = xe.GetAttribute(XmlScoringResource.Define2);
            common.Define3 = xe.GetAttribute(XmlScoringResource.Define3);
            common.Define5 = xe.GetAttribute(XmlScoringResource.Define5);
            common.OpvbKey = this.SetStdAnswer(xe);
            return common;
        }
    }
}
