/*
 * Builds the find parameter for a SmartArt rule on a slide. The concrete parameter comes from
 * PptParseTypeFactory by ParseType. The attributes that locate the target are read in order of
 * nesting (slide, SmartArt graphic, node, then sub-node), each as an int through
 * OfficeParseUtils.SetFindParam.
 */
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.DorsaLinRule;
using System.Xml;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Ppt
{
    /// <summary>
    /// Maps a slide SmartArt rule onto a parameter chosen by parse type, locating a node on a slide.
    /// </summary>
    public class ParseScoringOfPptSmartArt : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            AbstractPptParseParamOfSmartArt paramEntity = PptParseTypeFactory.GetParserOfPptSmartArtByType(this.ParseType);

            paramEntity.SlideNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SlideNum));
            paramEntity.SmartArtNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SmartArtNum));
            paramEntity.SmartArtNodeNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SmartArtNodeNum));
            paramEntity.SmartArtSubNodeNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SmartArtSubNodeNum));
            // Find and Define1 to Define8 stay raw strings; their meaning is left to the parameter
            // class the factory returned.
            paramEntity.Find = xe.GetAttribute(XmlScoringResource.Find);
            paramEntity.Define1 = xe.GetAttribute(XmlScoringResource.Define1);
            paramEntity.Define2 = xe.GetAttribute(XmlScoringResource.Define2);
            paramEntity.Define3 = xe.GetAttribute(XmlScoringResource.Define3);
            paramEntity.Define4 = xe.GetAttribute(XmlScoringResource.Define4);
            paramEntity.Define5 = xe.GetAttribute(XmlScoringResource.Define5);
            paramEntity.Define6 = xe.GetAttribute(XmlScoringResource.Define6);
            paramEntity.Define7 = xe.GetAttribute(XmlScoringResource.Define7);
            paramEntity.Define8 = xe.GetAttribute(XmlScoringResource.Define8);
            paramEntity.OpvbKey = this.SetStdAnswer(xe);

            return paramEntity;
        }
    }
}
