/*
 * Fills the document-level find parameters for one Word rule element onto an object that
 * ParseTypeFactory selects by ParseType. PageIndex and SectionsNum are set only when their
 * attributes are non-empty, so otherwise the factory's values stay. The remaining fields are
 * assigned unconditionally.
 */
using System;
using System.Linq;
using System.Xml;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using SYNETOR.QB.FileOperationItem.Mark;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Word
{
    public class ParseScoringOfDocument : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var doc = ParseTypeFactory.GetParserOfDocumentByType(this.ParseType);
            string pageIndex = xe.GetAttribute(XmlScoringResource.PageIndex);
            if (!String.IsNullOrEmpty(pageIndex))
            {
                doc.PageIndex = OfficeParseUtils.SetFindParam(pageIndex);
            }
            doc.Find = xe.GetAttribute(XmlScoringResource.Find);
            doc.Para = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Para));
            // BeginPara and EndPara are read from the Row and Col attributes, not from attributes
            // with their own names.
            doc.BeginPara = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Row));
            doc.EndPara = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Col));
            doc.Count = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Count));
            doc.ExtendDefine = xe.GetAttribute(XmlScoringResource.ExtendDefine);
            doc.Find_Result = xe.GetAttribute(XmlScoringResource.Find_Result);
            string sectionNum = xe.GetAttribute(XmlScoringResource.SectionsNum);
            if (!String.IsNullOrEmpty(sectionNum))
            {
                // This uses Convert.ToInt32 rather than SetFindParam, so non-numeric text such as
                // "a" throws FormatException.
                doc.SectionsNum = Convert.ToInt32(sectionNum);
            }

            doc.OpvbKey = this.SetStdAnswer(xe);
            doc.Define1 = xe.GetAttribute(XmlScoringResource.Define1);
            return doc;
        }
    }
}
