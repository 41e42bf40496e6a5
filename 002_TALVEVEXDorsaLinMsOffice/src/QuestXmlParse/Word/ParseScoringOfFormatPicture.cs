/*
 * Fills picture find parameters from one Word rule element onto the object that ParseTypeFactory
 * picks by ParseType. Numbers go through SetFindParam, and the Define attributes are copied as raw
 * strings.
 */
using System.Xml;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using SYNETOR.QB.FileOperationItem.Mark;


namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Word
{
    public class ParseScoringOfFormatPicture : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var pic = ParseTypeFactory.GetParserOfFormatPictureByType(this.ParseType);
            pic.Para = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Para));
            pic.Row = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Row));
            pic.Col = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Col));
            // The attribute read is PictureName, while the field is Pic_Name. An absent attribute
            // gives an empty string, not null.
            pic.Pic_Name = xe.GetAttribute(XmlScoringResource.PictureName);
            pic.Define1 = xe.GetAttribute(XmlScoringResource.Define1);
            pic.Define2 = xe.GetAttribute(XmlScoringResource.Define2);
            pic.Define3 = xe.GetAttribute(XmlScoringResource.Define3);
            pic.Define4 = xe.GetAttribute(XmlScoringResource.Define4);
            pic.OpvbKey = this.SetStdAnswer(xe);
            return pic;
        }
    }
}
