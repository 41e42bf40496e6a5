/*
 * Answers cell-level questions about an OpenXml spreadsheet for scoring. GetKsAnswer parses the
 * inherited OpvbKey.PropKey into an ExcelParaFindEnum and finds the target sheet by SheetName, or
 * else by its "rId" alias. It then fills a KsAnswerOfString for one of four keys: a cell's text
 * through GetCellValue, whether the sheet has a background picture, the sheet's diagram hyperlinks
 * in Define1 priority order, or its print scaling. An unknown key or a missing sheet produces an
 * answer with ErrInfo set, while a non-SpreadsheetDocument argument throws.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.OpenXml
{
    using TALVEVEX.DorsaLin.Log;
    using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
    using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
    using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
    using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.Spreadsheet;



    public class ExcelParseParamOfParaFindXml : AbstractExcelParseParamOfParaFind
    {
        private ILogger log = LoggerClient.GetLogger("ExcelParseParamOfParaFindXml");
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
           // The as cast yields null for any other type, and the next check turns that null into
           // an exception.
           SpreadsheetDocument spreadsheetDocument = obj as SpreadsheetDocument;

            if (spreadsheetDocument == null)
            {
                throw new IllegalMarkParamException("ExcelParseParamOfParaFindXml", "不是要求的SpreadsheetDocument类型");
            }


            ExcelParaFindEnum u_qpkey = ExcelParaFindEnum.NotSupport;
            // PropKey is matched without regard to case, so "findcontent" selects FindContent; any
            // parse failure, including a null or unknown key, is caught and becomes NotSupport.
            try { u_qpkey = (ExcelParaFindEnum)Enum.Parse(typeof(ExcelParaFindEnum), OpvbKey.PropKey,true); }
            catch (Exception ex) { u_qpkey = ExcelParaFindEnum.NotSupport; }

            KsAnswerOfString ksAnswerOfString = new KsAnswerOfString();

            if (u_qpkey == ExcelParaFindEnum.NotSupport)
            {
                ksAnswerOfString.ErrInfo = "不支持的属性类型！";
                return ksAnswerOfString;
            }


            WorkbookPart workbookPart = spreadsheetDocument.WorkbookPart;



            Sheet sheet = workbookPart.Workbook.Descendants<Sheet>().Where(s => ((string)s.Name == SheetName)).FirstOrDefault();

            if (sheet == null)
            {
                // Fallback by relationship id: SheetNameAlias 2 matches the sheet whose r:id is
                // "rId2". This is compared to the relationship id, not to the tab position.
                sheet = workbookPart.Workbook.Descendants<Sheet>().Where(s => ((string)s.Id == ("rId" + SheetNameAlias))).FirstOrDefault();
                if (sheet == null)
                {
                    ksAnswerOfString.ErrInfo = "不存在'" + SheetName + "'Sheet";
                    return ksAnswerOfString;
                }
            }

            if (u_qpkey == ExcelParaFindEnum.FindContent)
            {
                // Row must hold a full cell reference such as "B3", because GetCellValue compares
                // it with each cell's CellReference.
                ksAnswerOfString.KsAnswerTxt = GetCellValue(workbookPart, sheet, Row);
            }
            else if (u_qpkey == ExcelParaFindEnum.IsBackgroundPic)
            {
                //根据Sheet的Id获取WorksheetPart
                WorksheetPart worksheetPart = (WorksheetPart)workbookPart.GetPartById(sheet.Id);
                //sheet中是否存在背景图片
                Picture picture = worksheetPart.Worksheet.Descendants<Picture>().FirstOrDefault();
                // The answer becomes "true" only when the worksheet part also has an image part.
                if (picture != null)
                {
                    ImagePart imagePart = worksheetPart.ImageParts.FirstOrDefault();
                    if (imagePart != null)
                    {
                        ksAnswerOfString.KsAnswerTxt = "true";
                    }  
                }
                else
                {
                    ksAnswerOfString.KsAnswerTxt = "false";
                }
            }
            else if (u_qpkey == ExcelParaFindEnum.Hyperlinks)
            {
                WorksheetPart worksheetPart = (WorksheetPart)workbookPart.GetPartById(sheet.Id);
                List<string> hyperlinks = new List<string>();
                // Hyperlinks are gathered only from the diagram data parts under the sheet's
                // drawing; a sheet without a drawing part gives an empty list.
                if(worksheetPart.DrawingsPart != null)
                {
                    foreach (DiagramDataPart relatiomshipPart in worksheetPart.DrawingsPart.DiagramDataParts)
                    {
                        foreach (HyperlinkRelationship relationship in relatiomshipPart.HyperlinkRelationships)
                        {
                            hyperlinks.Add(relationship.Uri.ToString());
                        }
                    }
                }
               

                if (! string.IsNullOrEmpty(Define1))
                {
                    List<string> priorityList = new List<string>();
                    string[] priorityStringArry = Define1.Split('|');
                    foreach (string priorityStr in priorityStringArry)
                    {
                        foreach (string hyperlink in hyperlinks)
                        {
                            // 把空格剔除掉
                            if (hyperlink.ToUpper().Replace(" ", "").Contains(priorityStr.ToUpper().Replace(" ", "")))
                            {
                                priorityList.Add(hyperlink);
                                // The break is required after Remove, because continuing the
                                // foreach over the changed list would throw; it also limits each
                                // fragment to one link.
                                hyperlinks.Remove(hyperlink);
                                break;
                            }
                        }
                    }

                    if (hyperlinks.Count > 0)
                        priorityList.AddRange(hyperlinks);
                    ksAnswerOfString.KsAnswerTxt = string.Join(";",priorityList);
                }
                else
                {
                    // With no Define1 the links keep collection order; an empty list joins to an
                    // empty string.
                    ksAnswerOfString.KsAnswerTxt = string.Join(";", hyperlinks);
                }

            }
            else if (u_qpkey == ExcelParaFindEnum.PrintSetting)
            {
                WorksheetPart worksheetPart = (WorksheetPart)workbookPart.GetPartById(sheet.Id);
                SheetProperties sheetProperties = worksheetPart.Worksheet.SheetProperties;
                PageSetup pageSetup = worksheetPart.Worksheet.Descendants<PageSetup>().FirstOrDefault();
                string value = "";
                // The fit-to-page branch is taken when PageSetupProperties has fitToPage set. A
                // sheet without PageSetup keeps the default of one page wide and one page high.
                if ( sheetProperties != null && sheetProperties.PageSetupProperties != null && sheetProperties.PageSetupProperties.FitToPage?.Value == true)
                { 
                    // A null pageSetup makes both tests true, so it can be null only in this
                    // branch, and the later branches read its properties directly. FitToWidth "0"
                    // with no FitToHeight picks the second message, and FitToHeight "0" with no
                    // FitToWidth picks the third.
                    if(pageSetup?.FitToHeight == null && pageSetup?.FitToWidth == null)
                    {
                        value = "工作表调为一页";
                    }
                    else if (pageSetup.FitToHeight == null && pageSetup.FitToWidth != null && pageSetup.FitToWidth.Value.ToString() == "0")
                    {
                        value = "工作表行调为一页";
                    }
                    else if(pageSetup.FitToWidth == null && pageSetup.FitToHeight != null && pageSetup.FitToHeight.Value.ToString() == "0")
                    {
                        value = "工作表列调为一页";
                    }
                    else
                    {
                        // Any other combination fills both values into the message: width 2 and
                        // height 3 put 2 in {0} and 3 in {1}, and a value that is absent prints as
                        // empty text.
                        value = string.Format("缩为{0}页宽，{1}页高", pageSetup.FitToWidth, pageSetup.FitToHeight);
                    }
                }else if(pageSetup != null && pageSetup.Scale!=null)
                {
                    // Without fit-to-page, an explicit scale such as 80 is reported as "缩放80%".
                    value = string.Format("缩放{0}%", pageSetup.Scale.Value.ToString());
                }else
                {
                    value = "未设置";
                }
                ksAnswerOfString.KsAnswerTxt = value;
                // The description is set in every print branch, including the not-set case.
                ksAnswerOfString.KsAnswerDescription = "打印缩放";
            }


            return ksAnswerOfString;
        }

        /// <summary>
        /// Returns the display text of the cell whose CellReference equals addressName, or null
        /// when the sheet has no such cell.
        /// </summary>
        private string GetCellValue(WorkbookPart wbPart, Sheet sheet, string addressName)
        {
            string value = null;

            // Retrieve the Cell with the specified address.
            WorksheetPart wsPart = (WorksheetPart)wbPart.GetPartById(sheet.Id);
            // Scans every cell on the sheet with an exact, case-sensitive comparison, so "b3" does
            // not find B3.
            Cell cell = wsPart.Worksheet.Descendants<Cell>().Where(c => (string)c.CellReference == addressName).FirstOrDefault();

            if (cell != null)
            {
                // A cell without a CellValue, such as an inline string, falls back to the
                // element's inner text.
                value = cell.CellValue != null ? cell.CellValue.Text : cell.InnerText;

                // If the Cell represents an integer number, you're done. 
                // For dates, this code returns the serialized value that 
                // represents the date. The code handles strings and booleans
                // individually. For shared strings, the code looks up the corresponding
                // value in the shared string table. For booleans, the code converts 
                // the value into the words TRUE or FALSE.
                if (cell.DataType != null)
                {
                    switch (cell.DataType.Value)
                    {
                        case CellValues.SharedString:

                            // For shared strings, look up the value in the shared string table.
                            var stringTable = wbPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();
                            // If the shared string table is missing, something 
                            // is wrong. Just return the index that is in
                            // the cell. Otherwise, look up the correct text in 
                            // the table.
                            if (stringTable != null)
                            {
                                // The cell holds a zero-based index into the shared string table,
                                // so value "3" returns the text of the fourth item.
                                value = stringTable.SharedStringTable.ElementAt(int.Parse(value)).InnerText;
                            }
                            break;

                        // Boolean cells store "0" or "1"; any value other than "0" reads as TRUE.
                        case CellValues.Boolean:
                            switch (value)
                            {
                                case "0":
                                    value = "FALSE";
                                    break;
                                default:
                                    value = "TRUE";
                                    break;
                            }
                            break;
                    }
                }

                
            }

            return value;
        }
    }
}
