/*
 * Fills SmartArt find parameters from one Word rule element onto the object that ParseTypeFactory
 * picks by ParseType. Three numbers go through SetFindParam, then Find, Define1, Define2 and the
 * standard answer are set.
 */
using System.Xml;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using SYNETOR.QB.FileOperationItem.Mark;


namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Word
{
    public class ParseScoringOfSmartArt : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
           var smartArt= ParseTypeFactory.GetParserOfSmartArtByType(this.ParseType);
           // All three numbers are written unconditionally, so a zero from SetFindParam replaces
           // any value the factory set.
           smartArt.Para = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Para));
           smartArt.SmartArtNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SmartArtNum));
           smartArt.SmartArtNodeNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SmartArtNodeNum));
           smartArt.Find = xe.GetAttribute(XmlScoringResource.Find);

           smartArt.Define1 = xe.GetAttribute(XmlScoringResource.Define1);
           smartArt.Define2 = xe.GetAttribute(XmlScoringResource.Define2);
           smartArt.OpvbKey = this.SetStdAnswer(xe);
            return smartArt;
        }
    }
}
