/*
 * Builds the parameter object for a Word table test by row and column from one scoring-rule XML
 * element. ParseType selects the concrete class through the factory. Numeric positions and the
 * count are converted with SetFindParam, the table number is clamped to at least 1, and the other
 * attributes are copied as text alongside the expected answer from SetStdAnswer.
 */
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule;
using System.Xml;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Word
{
    public class ParseScoringOfTableTestRowCol : ParseScoringRuleBase
    {
        protected override IFindParseParam ParseFindParam(XmlElement xe)
        {
            // Every assignment targets the abstract type, so each factory-returned implementation
            // receives the same set of fields.
            AbstractWordParseParamOfTableTestRowCol paramEntity = ParseTypeFactory.GetParserOfTableTestRowColByType(this.ParseType);

            paramEntity.Row = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Row));
            paramEntity.Col = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Col));
            paramEntity.ColsToBeCompared = xe.GetAttribute(XmlScoringResource.ColsToBeCompared);
            // The same clamp as the other table rules applies: a value below 1 becomes 1, so 0
            // becomes 1 and 4 stays 4.
            paramEntity.TableNo = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.TableNo)) < 1 ? 1 : OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.TableNo));
            // CellsType and LinkedExcelName are taken as raw strings with no conversion.
            paramEntity.CellsType = xe.GetAttribute(XmlScoringResource.CellsType);
            paramEntity.LinkedExcelName = xe.GetAttribute(XmlScoringResource.LinkedExcelName);
            paramEntity.OpvbKey = this.SetStdAnswer(xe);
            paramEntity.Find = xe.GetAttribute(XmlScoringResource.Find);
            paramEntity.ShapeType = xe.GetAttribute(XmlScoringResource.ShapeType);
            // ShapeName is read from the PictureName attribute. An element that carries a name
            // under a different attribute leaves this field with the PictureName value.
            paramEntity.ShapeName = xe.GetAttribute(XmlScoringResource.PictureName);
            // Count is the only value after TableNo that is converted with SetFindParam.
            paramEntity.Count = OfficeParseUtils.SetFindParam(xe.GetAttribute(XmlScoringResource.Count));
            paramEntity.Define1 = xe.GetAttribute(XmlScoringResource.Define1);
            paramEntity.Define2 = xe.GetAttribute(XmlScoringResource.Define2);
            paramEntity.Define3 = xe.GetAttribute(XmlScoringResource.Define3);
            paramEntity.Define4 = xe.GetAttribute(XmlScoringResource.Define4);
            paramEntity.Define5 = xe.GetAttribute(XmlScoringResource.Define5);
            paramEntity.Define6 = xe.GetAttribute(XmlScoringResource.Define6);
            paramEntity.Define7 = xe.GetAttribute(XmlScoringResource.Define7);
            paramEntity.Define8 = xe.GetAttribute(XmlScoringResource.Define8);

            return paramEntity;
        }
    }
}
