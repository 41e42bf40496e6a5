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
    /// <summary>
    /// Reads back the auto-filter range or the advanced-filter criteria range from the workbook's
    /// built-in defined names.
    /// </summary>
    public class ExcelParseParamOfParaFontXml : AbstracExcelParamOfParaFont
    {
        TALVEVEX.DorsaLin.Log.ILogger log = TALVEVEX.DorsaLin.Log.LoggerClient.GetLogger("ExcelParseParamOfParaFontXml");

        private WorkbookPart wbPart = null;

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
                sheet = this.wbPart.Workbook.Descendants<Sheet>().Where((Sheet s) => s.Id == "rId" + this.SheetNameAlias.ToString()).FirstOrDefault<Sheet>();
                if (sheet == null)
                {
                    ksAnswerOfString.ErrInfo = "不存在'" + base.SheetName + "'Sheet";
                    return ksAnswerOfString;
                }
            }
            this.sp = (WorksheetPart)this.wbPart.GetPartById(sheet.Id);
            uint sheetIndex = (uint)this.wbPart.Workbook.Descendants<Sheet>().ToList().IndexOf(sheet);
            if (excelParaFontEnu == ExcelParaFontEnu.FilterDatabaseRange)
            {
                // The filter range is stored as the built-in name "_xlnm._FilterDatabase"; a
                // workbook without defined names gives none.
                int count = this.wbPart.Workbook.DefinedNames == null ? 0 : this.wbPart.Workbook.DefinedNames.Count();
                string text = "";
                for (int i = 0; i < count; i++)
                {
                    DefinedName definedName = (DefinedName)this.wbPart.Workbook.DefinedNames.ElementAt(i);
                    string text2 = (string)definedName.Name;
                    if (text2 == "_xlnm._FilterDatabase" && (definedName.LocalSheetId == null || definedName.LocalSheetId.Value == sheetIndex))
                    {
                        text = definedName.Text;
                        // The loop index is reused as a scratch position, which is harmless only
                        // because the loop is left with break right after.
                        i = text.IndexOf("!");
                        if (i != -1)
                        {
                            // Drops the sheet prefix and the dollar signs, e.g.
                            // "Sheet1!$A$1:$F$20" gives "A1:F20"; text without a "!" is returned
                            // as is.
                            text = text.Substring(i + 1);
                            i = text.IndexOf("$");
                            if (i != -1)
                            {
                                i = text.IndexOf(":");
                                if (i != -1)
                                {
                                    // Dollar signs are stripped only when the reference is a
                                    // range; a single absolute cell keeps them.
                                    text = text.Replace("$", "");
                                }
                            }
                        }
                        ksAnswerOfString.KsAnswerTxt = text;
                        break;
                    }
                }
                return ksAnswerOfString;
            }
            if (excelParaFontEnu == ExcelParaFontEnu.CriteriaRange)
            {
                int count2 = this.wbPart.Workbook.DefinedNames == null ? 0 : this.wbPart.Workbook.DefinedNames.Count();
                string text3 = "";
                for (int j = 0; j < count2; j++)
                {
                    DefinedName definedName2 = (DefinedName)this.wbPart.Workbook.DefinedNames.ElementAt(j);
                    string text4 = (string)definedName2.Name;
                    // Advanced-filter criteria are stored as the built-in name "_xlnm.Criteria";
                    // if it is missing the answer is an empty string.
                    if (text4 == "_xlnm.Criteria" && (definedName2.LocalSheetId == null || definedName2.LocalSheetId.Value == sheetIndex))
                    {
                        text3 = definedName2.Text;
                        j = text3.IndexOf("!");
                        if (j != -1)
                        {
                            text3 = text3.Substring(j + 1);
                            j = text3.IndexOf("$");
                            if (j != -1)
                            {
                                j = text3.IndexOf(":");
                                if (j != -1)
                                {
                                    text3 = text3.Replace("$", "");
                                }
                            }
                        }
                        ksAnswerOfString.KsAnswerTxt = text3;
                        break;
                    }
                }
                ksAnswerOfString.KsAnswerTxt = text3;
            }
            return ksAnswerOfString;
        }
    }
}
