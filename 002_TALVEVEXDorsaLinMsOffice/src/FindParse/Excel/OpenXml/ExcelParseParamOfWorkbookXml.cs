/*
 * Answers workbook-level questions about an OpenXml spreadsheet. GetKsAnswer parses the inherited
 * OpvbKey.PropKey into an ExcelWorkbookEnum and fills one KsAnswerOfString, reporting one of
 * these: file existence, whether a sheet named Find exists, the workbook theme name, the package
 * creator and category, or a custom reading layout property. An unknown key returns an answer with
 * ErrInfo set instead of throwing.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.OpenXml
{
    using TALVEVEX.DorsaLin.Log;
    using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
    using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
    using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
    using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
    using System;
    using System.Linq;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.Spreadsheet;
    using DocumentFormat.OpenXml.CustomProperties;


    public class ExcelParseParamOfWorkbookXml : AbstractExcelParseParamOfWorkbook
    {
        private ILogger log = LoggerClient.GetLogger("ExcelParseParamOfWorkbookXml");
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
           SpreadsheetDocument spreadsheetDocument = obj as SpreadsheetDocument;

            if (spreadsheetDocument == null)
            {
                throw new IllegalMarkParamException("ExcelParseParamOfWorkbookXml", "不是要求的SpreadsheetDocument类型");
            }

            ExcelWorkbookEnum u_qpkey = ExcelWorkbookEnum.NotSupport;
            // The parse ignores case; a null or unrecognised key is caught and becomes NotSupport.
            try { u_qpkey = (ExcelWorkbookEnum)Enum.Parse(typeof(ExcelWorkbookEnum), OpvbKey.PropKey, true); }
            catch (Exception ex) { u_qpkey = ExcelWorkbookEnum.NotSupport; }

            KsAnswerOfString ksAnswerOfString = new KsAnswerOfString();

            if (u_qpkey == ExcelWorkbookEnum.NotSupport)
            {
                ksAnswerOfString.ErrInfo = "不支持的属性类型！";
                return ksAnswerOfString;
            }
            else if(u_qpkey == ExcelWorkbookEnum.IsExistFile)
            { 
                    // Reaching this point means obj was already an opened SpreadsheetDocument, so
                    // existence is answered "true" without inspecting the workbook.
                    ksAnswerOfString.KsAnswerTxt = "true";
                    ksAnswerOfString.KsAnswerDescription = "文件存在。";
                    return ksAnswerOfString;
            }


            if(u_qpkey == ExcelWorkbookEnum.IsExistSheet)
            {
                // Only the exact sheet name in Find is tried here; unlike Theme there is no alias
                // fallback, so a missing name gives "false" rather than an error.
                Sheet sheet = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => ((string)s.Name == Find)).FirstOrDefault();

                if (sheet != null)
                {
                    ksAnswerOfString.KsAnswerTxt = "true";
                    ksAnswerOfString.KsAnswerDescription = "存在'"+ Find + "'Sheet!";
                }
                else
                {
                    ksAnswerOfString.KsAnswerTxt = "false";
                    ksAnswerOfString.KsAnswerDescription = "不存在'" + Find + "'Sheet!";
                }
            }else if (u_qpkey == ExcelWorkbookEnum.Theme)
            {
                // The sheet lookup only decides whether an error is reported; the answer is the
                // workbook's trimmed theme name and does not depend on which sheet was found.
                Sheet sheet = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => ((string)s.Name == Find)).FirstOrDefault();
                if (sheet == null)
                {
                    sheet = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => ((string)s.Id == ("rId" + SheetNameAlias))).FirstOrDefault();
                    if (sheet == null)
                    {
                        ksAnswerOfString.ErrInfo = "不存在'" + Find + "'Sheet";
                        return ksAnswerOfString;
                    }
                }
                ksAnswerOfString.KsAnswerTxt = spreadsheetDocument.WorkbookPart.ThemePart.Theme.Name.Value.ToString().Trim();
            }else if (u_qpkey == ExcelWorkbookEnum.PackageProperties)
            {
                // Builds "作者：" plus the creator, then "|类型：" plus the category; a null value adds
                // nothing after its label.
                ksAnswerOfString.KsAnswerTxt = "作者：" + spreadsheetDocument.WorkbookPart.OpenXmlPackage.PackageProperties.Creator;
                ksAnswerOfString.KsAnswerTxt += "|类型："+ spreadsheetDocument.WorkbookPart.OpenXmlPackage.PackageProperties.Category;
            }else if (u_qpkey == ExcelWorkbookEnum.WpsReadingLayout)
            {
                // Stays "False" when the custom properties part is absent or no property matches.
                string type = "False";
                if (spreadsheetDocument.CustomFilePropertiesPart != null && spreadsheetDocument.CustomFilePropertiesPart.Properties.Count() > 0)
                {
                    Properties properties = spreadsheetDocument.CustomFilePropertiesPart.Properties;
                    foreach (CustomDocumentProperty property in properties.Descendants<CustomDocumentProperty>())
                    {
                        // Each matching property overwrites type, so when the name is repeated the
                        // last one in document order wins; its VTBool text is copied as it stands.
                        if (property.Name == "KSOReadingLayout")
                        {
                            type = property.VTBool.Text;
                        }
                    }
                }
               
                ksAnswerOfString.KsAnswerTxt = type;
                ksAnswerOfString.KsAnswerDescription = "是否开启阅读模式";

            }

            return ksAnswerOfString;
        }
    }
}
