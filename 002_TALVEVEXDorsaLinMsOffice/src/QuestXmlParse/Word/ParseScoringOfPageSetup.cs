/*
 * Fills page-setup find parameters from one Word rule element onto the object that
 * ParseTypeFactory picks by ParseType. The three numeric attributes are set only when present, so
 * absent ones keep the factory's values.
 */
using System;
using System.Xml;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using SYNETOR.QB.FileOperationItem.Mark;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Word
{
    public class ParseScoringOfPageSetup : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var r = ParseTypeFactory.GetParserOfPageSetupByType(this.ParseType);
            string sectionNum = xe.GetAttribute(XmlScoringResource.SectionsNum);
            if (!String.IsNullOrEmpty(sectionNum))
            {
                // Convert.ToInt32 throws FormatException on non-numeric text, and
                // HeaderFooterIndex below behaves the same way.
                r.SectionsNum = Convert.ToInt32(sectionNum);
            }

            // This check uses IsNullOrWhiteSpace, so a value of only spaces is skipped here. The
            // same value for SectionsNum would reach Convert.ToInt32 and throw.
            if (!String.IsNullOrWhiteSpace(xe.GetAttribute(XmlScoringResource.Find_TextFrameNum)))
            {
                r.Find_TextFrameNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Find_TextFrameNum));
            }

            string headerFooterIndex = xe.GetAttribute(XmlScoringResource.HeaderFooterIndex);
            if (!String.IsNullOrEmpty(headerFooterIndex))
            {
                r.HeaderFooterIndex = Convert.ToInt32(headerFooterIndex);
            }
            
            r.Define1 = xe.GetAttribute(XmlScoringResource.Define1);
            r.Define2 = xe.GetAttribute(XmlScoringResource.Define2);
            r.Define7 = xe.GetAttribute(XmlScoringResource.Define7);
            r.Define8 = xe.GetAttribute(XmlScoringResource.Define8);


            r.OpvbKey = this.SetStdAnswer(xe);
            return r;
        }
    }
}
