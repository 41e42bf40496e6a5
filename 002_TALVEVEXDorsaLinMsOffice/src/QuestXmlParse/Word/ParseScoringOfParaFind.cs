/*
 * Fills paragraph-search parameters from one Word rule element onto the object that
 * ParseTypeFactory picks by ParseType. Find, the Define attributes and the standard answer are
 * always set.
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
    public class ParseScoringOfParaFind : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            var para = ParseTypeFactory.GetParserOfParaFindByType(this.ParseType);
            int paraIndex = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Para));
            // Para, Count and SectionsNum are assigned only when SetFindParam gives a non-zero
            // value. A result of 2 sets 2, while a result of 0 leaves whatever value the factory
            // object already held.
            if (paraIndex != 0)
            {
                para.Para = paraIndex;
            }

            // An absent Find attribute stores an empty string, not null.
            para.Find = xe.GetAttribute(XmlScoringResource.Find);

            int iCount = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Count));
            if (iCount != 0)
            {
                para.Count = iCount;
            }

            int iSectionsNum = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.SectionsNum));
            if (iSectionsNum != 0)
            {
                para.SectionsNum = iSectionsNum;
            }

            para.OpvbKey = this.SetStdAnswer(xe);
            para.Define1 = xe.GetAttribute(XmlScoringResource.Define1);
            para.Define2 = xe.GetAttribute(XmlScoringResource.Define2);
            para.Define3 = xe.GetAttribute(XmlScoringResource.Define3);
            para.Define4 = xe.GetAttribute(XmlScoringResource.Define4);
            return para;
        }
    }
}
