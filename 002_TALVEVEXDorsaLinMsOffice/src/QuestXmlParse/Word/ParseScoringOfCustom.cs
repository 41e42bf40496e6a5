/*
 * Wraps the whole scoring-rule XML element in a custom Word parameter object when ParseType is
 * TYPE_Comm. For any other type it throws NotImplementedException.
 */
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Office;
using TALVEVEX.DorsaLin.DorsaLinRule;
using System;
using System.Xml;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Word
{
    public class ParseScoringOfCustom : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            // Only the element reference is passed on. No attributes or expected answer are read
            // here.
            if (base.ParseType == ParseTypeOfOffice.TYPE_Comm)
            {
                return new WordParseParamOfCustomCom()
                {
                    xeFindParams = xe
                };
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }
}
