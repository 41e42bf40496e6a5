/*
 * Answers questions about a worksheet's autofilter range or its advanced-filter criteria range by
 * reading the workbook's built-in defined names. The property key is parsed into ExcelParaFontEnu,
 * and an unknown key returns an answer that carries only an error text. After the sheet is located
 * by name or by relationship id, its position among the workbook's sheets selects the defined name
 * that applies to it. That name's reference text has its sheet prefix and dollar signs stripped
 * before it is returned. Keys other than the two filter kinds return the answer object without
 * setting any text on it.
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
    public class ExcelParseParamOfParaFontXml : AbstracExcelParamOfParaFont
    {
        TALVEVEX.DorsaLin.Log.ILogger log = TALVEVEX.DorsaLin.Log.LoggerClient.GetLogger("ExcelParseParamOfParaFontXml");

        /// <summary>
        /// Set from the document on each GetKsAnswer call and used by the later steps of that call.
        /// </summary>
        private WorkbookPart wbPart = null;

        /// <summary>
        /// Worksheet part of the sheet found by the most recent GetKsAnswer call.
        /// </summary>
        private WorksheetPart sp = null;

        public override TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer.IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            SpreadsheetDocument excelApplication = obj as SpreadsheetDocument;
            if (excelApplication == null)
            {
                throw new IllegalMarkParamException("ExcelParseParamOfParaFontXml", "不是要求的SpreadsheetDocument类型");
            }
            ExcelParaFontEnu excelParaFontEnu = ExcelParaFontEnu.NotSupport;
            try
            {
                // A key that names no member makes Enum.Parse throw, and the catch maps that to
                // NotSupport. Matching ignores case.
                excelParaFontEnu = ((ExcelParaFontEnu)Enum.Parse(typeof(ExcelParaFontEnu), base.OpvbKey.PropKey, true));
            }
            catch (Exception)
            {
                excelParaFontEnu = ExcelParaFontEnu.NotSupport;
            }
            KsAnswerOfString ksAnswerOfString = new KsAnswerOfString();
            if (excelParaFontEnu == ExcelParaFontEnu.NotSupport)
            {
                ksAnswerOfString.ErrInfo = "不支持的属性类型！";
                return ksAnswerOfString;
            }
            this.wbPart = excelApplication.WorkbookPart;
            Sheet sheet = this.wbPart.Workbook.Descendants<Sheet>().Where((Sheet s) => s.Name == base.SheetName).FirstOrDefault<Sheet>();
            if (sheet == null)
            {
                // Fallback when no sheet has the given name: use the sheet whose relationship id
                // is "rId" followed by SheetNameAlias.
                sheet = this.wbPart.Workbook.Descendants<Sheet>().Where((Sheet s) => s.Id == "rId" + this.SheetNameAlias.ToString()).FirstOrDefault<Sheet>();
                if (sheet == null)
                {
                    ksAnswerOfString.ErrInfo = "不存在'" + base.SheetName + "'Sheet";
                    return ksAnswerOfString;
                }
            }
            this.sp = (WorksheetPart)this.wbPart.GetPartById(sheet.Id);
            // Zero-based position of the sheet among the workbook's sheet entries. A sheet-scoped
            // defined name uses this same numbering in LocalSheetId.
            uint sheetIndex = (uint)this.wbPart.Workbook.Descendants<Sheet>().ToList().IndexOf(sheet);
            if (excelParaFontEnu == ExcelParaFontEnu.FilterDatabaseRange)
            {
                // The filter range is stored as the built-in name "_xlnm._FilterDatabase"; a
                // workbook without defined names gives none.
                int count = this.wbPart.Workbook.DefinedNames == null ? 0 : this.wbPart.Workbook.DefinedNames.Count();
                string filterRange = "";
                // Only the first matching name is used. A workbook-wide name, which has no
                // LocalSheetId, counts for any sheet.
                for (int i = 0; i < count; i++)
                {
                    DefinedName definedName = (DefinedName)this.wbPart.Workbook.DefinedNames.ElementAt(i);
                    string name = (string)definedName.Name;
                    if (name == "_xlnm._FilterDatabase" && (definedName.LocalSheetId == null || definedName.LocalSheetId.Value == sheetIndex))
                    {
                        filterRange = definedName.Text;
                        // The loop counter is reused here as a scratch index. The break below ends
                        // the loop, so the overwritten value never drives another pass.
                        i = filterRange.IndexOf("!");
                        // Trace: "Sheet1!$A$1:$D$20" becomes "$A$1:$D$20" once the sheet prefix is
                        // cut. It then becomes "A1:D20" because it has both a dollar sign and a
                        // colon. Text without "!" is returned unchanged.
                        if (i != -1)
                        {
                            filterRange = filterRange.Substring(i + 1);
                            i = filterRange.IndexOf("$");
                            if (i != -1)
                            {
                                i = filterRange.IndexOf(":");
                                if (i != -1)
                                {
                                    filterRange = filterRange.Replace("$", "");
                                }
                            }
                        }
                        ksAnswerOfString.KsAnswerTxt = filterRange;
                        break;
                    }
                }
                // If no defined name matches, KsAnswerTxt is never assigned and the answer keeps
                // its default.
                return ksAnswerOfString;
            }
            if (excelParaFontEnu == ExcelParaFontEnu.CriteriaRange)
            {
                int count = this.wbPart.Workbook.DefinedNames == null ? 0 : this.wbPart.Workbook.DefinedNames.Count();
                string criteriaRange = "";
                for (int j = 0; j < count; j++)
                {
                    DefinedName definedName = (DefinedName)this.wbPart.Workbook.DefinedNames.ElementAt(j);
                    string name = (string)definedName.Name;
                    // Same lookup as the filter branch, but for the built-in criteria name that an
                    // advanced filter writes.
                    if (name == "_xlnm.Criteria" && (definedName.LocalSheetId == null || definedName.LocalSheetId.Value == sheetIndex))
                    {
                        criteriaRange = definedName.Text;
                        j = criteriaRange.IndexOf("!");
                        if (j != -1)
                        {
                            criteriaRange = criteriaRange.Substring(j + 1);
                            j = criteriaRange.IndexOf("$");
                            if (j != -1)
                            {
                                j = criteriaRange.IndexOf(":");
                                if (j != -1)
                                {
                                    criteriaRange = criteriaRange.Replace("$", "");
                                }
                            }
                        }
                        ksAnswerOfString.KsAnswerTxt = criteriaRange;
                        break;
                    }
                }
                // Assigned again after the loop, so the answer text is "" rather than unset when
                // no criteria name exists.
                ksAnswerOfString.KsAnswerTxt = criteriaRange;
            }
            return ksAnswerOfString;
        }
    }
}
