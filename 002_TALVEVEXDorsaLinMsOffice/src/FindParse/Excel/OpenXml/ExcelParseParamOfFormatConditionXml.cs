/*
 * Reads one formatting property from the conditional formatting rules that cover a given range on
 * a worksheet and returns it as a string answer. The property key is parsed into
 * FormatConditionEnu, and an unknown key returns an answer that carries only an error text. The
 * sheet is found by name, or else by relationship id. Every conditional formatting rule on it is
 * then visited: its differential format is resolved from the workbook stylesheet, and its
 * reference list is tested for the Row:Range text. Each matching rule overwrites the answer, so
 * the last match in document order decides it.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System;
using System.Linq; 

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.OpenXml
{
    public class ExcelParseParamOfFormatConditionXml : AbstractExcelParseParamOfFormatCondition
    {
        TALVEVEX.DorsaLin.Log.ILogger log = TALVEVEX.DorsaLin.Log.LoggerClient.GetLogger("ExcelParseParamOfFormatConditionXml");

        public override TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer.IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            SpreadsheetDocument excelApplication = obj as SpreadsheetDocument;
            if (excelApplication == null)
            {
                throw new IllegalMarkParamException("ExcelParseParamOfFormatConditionXml", "不是要求的SpreadsheetDocument类型");
            }
            FormatConditionEnu formatConditionEnu = FormatConditionEnu.NotSupport;
            try
            {
                // Enum.Parse throws on a key that names no member, and the catch turns that into
                // NotSupport. The ignoreCase flag lets a key such as "formatconditionsbold" match
                // FormatConditionsBold.
                formatConditionEnu = ((FormatConditionEnu)Enum.Parse(typeof(FormatConditionEnu), base.OpvbKey.PropKey, true));
            }
            catch (Exception)
            {
                formatConditionEnu = FormatConditionEnu.NotSupport;
            }
            KsAnswerOfString ksAnswerOfString = new KsAnswerOfString();
            if (formatConditionEnu == FormatConditionEnu.NotSupport)
            {
                ksAnswerOfString.ErrInfo = "不支持的属性类型！";
                return ksAnswerOfString;
            }
            WorkbookPart workbookPart = excelApplication.WorkbookPart;
            Sheet sheet = workbookPart.Workbook.Descendants<Sheet>().Where((Sheet s) => s.Name == base.SheetName).FirstOrDefault<Sheet>();
            if (sheet == null)
            {
                // Fallback when no sheet has the given name: use the sheet whose relationship id
                // is "rId" followed by SheetNameAlias, so alias 2 looks for "rId2".
                sheet = workbookPart.Workbook.Descendants<Sheet>().Where((Sheet s) => s.Id == "rId" + this.SheetNameAlias.ToString()).FirstOrDefault<Sheet>();
                if (sheet == null)
                {
                    ksAnswerOfString.ErrInfo = "不存在'" + base.SheetName + "'Sheet";
                    return ksAnswerOfString;
                }
            }
            WorksheetPart worksheetPart = (WorksheetPart)workbookPart.GetPartById(sheet.Id);
            foreach (ConditionalFormattingRule conditionalFormattingRule in worksheetPart.Worksheet.Descendants<ConditionalFormattingRule>().ToList<ConditionalFormattingRule>())
            {
                // This is the sqref of the enclosing conditionalFormatting element, a
                // space-separated list of ranges such as "A1:A10 C1:C10".
                string innerText = ((ConditionalFormatting)conditionalFormattingRule.Parent).SequenceOfReferences.InnerText;
                DifferentialFormat differentialFormat;
                try
                {
                    // FormatId is a zero-based index into the stylesheet's dxfs list. A rule
                    // without FormatId, a workbook without styles or dxfs, or an index past the
                    // end throws here, and that rule is skipped.
                    differentialFormat = workbookPart.WorkbookStylesPart.Stylesheet.DifferentialFormats.Descendants<DifferentialFormat>().ToList<DifferentialFormat>()[Convert.ToInt32(conditionalFormattingRule.FormatId.Value)];
                }
                catch (Exception)
                {
                    continue;
                }
                // This is a substring test, not an equality test: with Row "B2" and Range "B10",
                // the sqref "B2:B10 D2:D10" matches.
                if (innerText.Contains(this.Row + ":" + this.Range))
                {
                    if (formatConditionEnu == FormatConditionEnu.FormatConditionsRank)
                    {
                        ksAnswerOfString.KsAnswerTxt = conditionalFormattingRule.Rank.Value.ToString();
                    }
                    else if (formatConditionEnu == FormatConditionEnu.FormatConditionsColor)
                    {
                        // The answer is null when the format sets no font, no font colour, or a
                        // colour without an RGB value, such as a theme colour.
                        ksAnswerOfString.KsAnswerTxt = differentialFormat.Font?.Color?.Rgb?.Value;
                    }
                    else if (formatConditionEnu == FormatConditionEnu.FormatConditionsBold)
                    {
                        // A missing b element gives "false". A b element without a val attribute
                        // means bold in SpreadsheetML and gives "true". An explicit val gives
                        // bool.ToString, which is "True" or "False".
                        ksAnswerOfString.KsAnswerTxt = ((differentialFormat.Font?.Bold == null) ? "false" : ((differentialFormat.Font.Bold.Val == null) ? "true" : differentialFormat.Font.Bold.Val.Value.ToString()));
                    }
                    else if (formatConditionEnu == FormatConditionEnu.FormatConditionsInteriorColor)
                    {
                        // Takes the first BackgroundColor element anywhere under the differential
                        // format and returns its RGB hex text.
                        ksAnswerOfString.KsAnswerTxt = differentialFormat.Descendants<BackgroundColor>().FirstOrDefault<BackgroundColor>().Rgb.Value;
                    }
                }
            }
            return ksAnswerOfString;
        }
    }
}
