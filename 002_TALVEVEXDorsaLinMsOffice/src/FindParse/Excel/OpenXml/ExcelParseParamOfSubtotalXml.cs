/*
 * Inspects a worksheet for data subtotals and answers one question about them: which columns are
 * summed, which function is used, which columns label the groups, or whether the totals sit below
 * the data. The used range comes from the sheet dimension. The topmost cell whose formula starts
 * with SUBTOTAL( fixes the summary row and supplies the function number and the data range. Header
 * names are read from the row above the data through GetCellValue. That method needs the workbook
 * and worksheet parts that GetKsAnswer stores in fields first. ToIndex and ToName convert between
 * column letters and zero-based column numbers.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.OpenXml
{
    public class ExcelParseParamOfSubtotalXml : AbstracExcelParamOfSubtotal
    {
        TALVEVEX.DorsaLin.Log.ILogger log = TALVEVEX.DorsaLin.Log.LoggerClient.GetLogger("ExcelParseParamOfSubtotalXml");

        /// <summary>
        /// Set by GetKsAnswer. GetCellValue reads the shared string table from it.
        /// </summary>
        private WorkbookPart wbPart = null;

        /// <summary>
        /// Worksheet that GetCellValue searches. It is null until GetKsAnswer sets it, so calling
        /// GetCellValue before that throws a NullReferenceException.
        /// </summary>
        private WorksheetPart sp = null;

        public override TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer.IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            SpreadsheetDocument excelApplication = obj as SpreadsheetDocument;
            if (excelApplication == null)
            {
                throw new IllegalMarkParamException("ExcelParseParamOfSubtotalXml", "不是要求的SpreadsheetDocument类型");
            }
            ExcelSubtotalEnu excelSubtotalEnu = ExcelSubtotalEnu.NotSupport;
            try
            {
                // A key that names no member makes Enum.Parse throw, and the catch maps that to
                // NotSupport. Matching ignores case.
                excelSubtotalEnu = ((ExcelSubtotalEnu)Enum.Parse(typeof(ExcelSubtotalEnu), base.OpvbKey.PropKey, true));
            }
            catch (Exception)
            {
                excelSubtotalEnu = ExcelSubtotalEnu.NotSupport;
            }
            KsAnswerOfString ksAnswerOfString = new KsAnswerOfString();
            if (excelSubtotalEnu == ExcelSubtotalEnu.NotSupport)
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
            Worksheet worksheet = this.sp.Worksheet;
            // Used range taken from the sheet's dimension element with dollar signs removed, for
            // example "A1:F20".
            string dimension = worksheet.SheetDimension.Reference.ToString().Replace("$", "");
            string startCol = "";
            string endCol = "";
            string address = "";
            string subtotalFormula = "";
            string ksAnswerTxt = "";
            string value = "";
            int summaryRow = 0;
            int subtotalFound = 0;
            Cell cell = null;
            int dimensionColon = dimension.IndexOf(":");
            // A single-cell dimension such as "A1" has no colon and is reported as having no
            // subtotals.
            if (dimensionColon == -1)
            {
                ksAnswerOfString.ErrInfo = "未设置过分类汇总";
                return ksAnswerOfString;
            }
            // Trace for "A1:F20": startCol is "A", endCol is "F", startRow is parsed from "1" and
            // endRow from "20". The column is taken as the single character before the row digits.
            startCol = dimension.Substring(0, 1);
            endCol = dimension.Substring(dimensionColon + 1, 1);
            int startRow = Convert.ToInt32(dimension.Substring(1, dimensionColon - 1));
            int endRow = Convert.ToInt32(dimension.Substring(dimensionColon + 2));
            // Limits from ScoringConst cap the last row and the last column that the scans below
            // visit.
            int excelRowsMax = ScoringConst.GetExcelRowsMax();
            int excelColsMax = ScoringConst.GetExcelColsMax();
            
            if (endRow > excelRowsMax)
            {
                endRow = excelRowsMax;
            }
            // endColIndex is zero-based, so "F" gives 5. This is the numbering ToName expects.
            int endColIndex = ExcelParseParamOfSubtotalXml.ToIndex(endCol);
            if (endColIndex > excelColsMax)
            {
                endColIndex = excelColsMax;
            }
            List<string> list = new List<string>();
            // Collects the upper-case addresses of cells whose formula text starts with
            // "SUBTOTAL(" and is longer than that nine-character prefix. The Parent check skips
            // formulas that are not directly under a cell.
            foreach (CellFormula cellFormula in worksheet.Descendants<CellFormula>())
            {
                if (cellFormula.Parent.GetType() == typeof(Cell))
                {
                    Cell formulaCell = cellFormula.Parent as Cell;
                    if (cellFormula.Text.Length > 9 && cellFormula.Text.Substring(0, 9) == "SUBTOTAL(")
                    {
                        list.Add(formulaCell.CellReference.ToString().ToUpper());
                    }
                }
            }
            if (list.Count > 0)
            {
                // Scans the used range row by row. The first subtotal cell found, the topmost and
                // then the leftmost, sets summaryRow and subtotalFormula and ends both loops.
                for (int i = startRow; i <= endRow; i++)
                {
                    string formulaText = "";
                    for (int j = ExcelParseParamOfSubtotalXml.ToIndex(startCol); j <= endColIndex; j++)
                    {
                        address = ExcelParseParamOfSubtotalXml.ToName(j) + i.ToString();
                        if (list.Contains(address.ToUpper()))
                        {
                            cell = worksheet.Descendants<Cell>().Where((Cell c) => c.CellReference == address).FirstOrDefault();
                            if (cell != null)
                            {
                                CellFormula cellFormula2 = cell.Descendants<CellFormula>().FirstOrDefault<CellFormula>();
                                if (cellFormula2 != null)
                                {
                                    CellFormula firstFormula = cell.Descendants<CellFormula>().FirstOrDefault<CellFormula>();
                                    formulaText = firstFormula == null ? null : firstFormula.Text.ToString();
                                    if (formulaText.Length > 9)
                                    {
                                        if (formulaText.Substring(0, 9) == "SUBTOTAL(")
                                        {
                                            subtotalFound = 1;
                                            summaryRow = i;
                                            subtotalFormula = formulaText.Replace("$", "");
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (subtotalFound == 1)
                    {
                        break;
                    }
                }
            }
            // When no subtotal formula exists, the message goes into KsAnswerTxt. The
            // missing-colon check above puts its message into ErrInfo instead.
            if (subtotalFound == 0)
            {
                ksAnswerOfString.KsAnswerTxt = "未设置过分类汇总";
                return ksAnswerOfString;
            }
            // Trace for "SUBTOTAL(9,C2:C5)": the comma is at 10 and the colon at 13, so rangeComma
            // is 11 and rangeColon is 14. That gives rangeStart "C2" and rangeEnd "C5" after ")"
            // is dropped, then startRow 2 and endRow 5. The parse relies on the first comma and
            // the first colon bounding the range.
            int rangeComma = subtotalFormula.IndexOf(",") + 1;
            int rangeColon = subtotalFormula.IndexOf(":") + 1;
            string rangeStart = subtotalFormula.Substring(rangeComma, rangeColon - rangeComma - 1).Trim();
            string rangeEnd = subtotalFormula.Substring(rangeColon).Replace(")", "").Trim();
            startCol = rangeStart.Substring(0, 1);
            endCol = rangeEnd.Substring(0, 1);
            startRow = Convert.ToInt32(rangeStart.Substring(1));
            endRow = Convert.ToInt32(rangeEnd.Substring(1));
            bool totalsBelowData;
            int belowHeaderRow;
            // A summary row below both ends of the referenced data, such as row 6 for C2:C5, means
            // the totals are below the data, and the header row is the one above startRow.
            // Otherwise the header row is the one above summaryRow.
            if (summaryRow > startRow && summaryRow > endRow)
            {
                totalsBelowData = true;
                belowHeaderRow = startRow;
            }
            else
            {
                totalsBelowData = false;
                belowHeaderRow = summaryRow;
            }
            if (excelSubtotalEnu == ExcelSubtotalEnu.SummaryItem)
            {
                // Columns are scanned again across the whole used range, because the subtotal
                // formula names only one summed column.
                startCol = dimension.Substring(0, 1);
                endCol = dimension.Substring(dimensionColon + 1, 1);
                endColIndex = ExcelParseParamOfSubtotalXml.ToIndex(endCol);
                if (endColIndex > excelColsMax)
                {
                    endColIndex = excelColsMax;
                }
                // Formula cells with a value on the summary row are summed columns; the name for
                // each is read from the row above belowHeaderRow and joined with "、".
                for (int k = ExcelParseParamOfSubtotalXml.ToIndex(startCol); k <= endColIndex; k++)
                {
                    // GetCellValue also sets cell to the cell at that address, or to null when
                    // none exists. The checks below therefore test the summary-row cell, and the
                    // later call repoints cell to the header cell.
                    address = ExcelParseParamOfSubtotalXml.ToName(k) + summaryRow.ToString();
                    value = this.GetCellValue(ref cell, address);
                    if (cell != null)
                    {
                        CellFormula cellFormula3 = cell.Descendants<CellFormula>().FirstOrDefault<CellFormula>();
                        if (cellFormula3 != null)
                        {
                            if (!string.IsNullOrEmpty(value))
                            {
                                address = ExcelParseParamOfSubtotalXml.ToName(k) + (belowHeaderRow - 1).ToString();
                                value = this.GetCellValue(ref cell, address);
                                // Example: summed columns C and D with headers "Qty" and "Price"
                                // give "Qty、Price".
                                ksAnswerTxt = (string.IsNullOrEmpty(ksAnswerTxt) ? value : (ksAnswerTxt + "、" + value));
                            }
                        }
                    }
                }
                ksAnswerOfString.KsAnswerTxt = ksAnswerTxt;
            }
            else if (excelSubtotalEnu == ExcelSubtotalEnu.SummaryWay)
            {
                // The function number is the text between "SUBTOTAL(" and the first comma, so
                // "SUBTOTAL(9,C2:C5)" gives "9".
                ksAnswerTxt = subtotalFormula.Substring(9);
                rangeComma = ksAnswerTxt.IndexOf(",");
                ksAnswerTxt = ksAnswerTxt.Substring(0, rangeComma);
                ksAnswerOfString.KsAnswerTxt = ksAnswerTxt;
            }
            else if (excelSubtotalEnu == ExcelSubtotalEnu.CategoryField)
            {
                startCol = dimension.Substring(0, 1);
                endCol = dimension.Substring(dimensionColon + 1, 1);
                endColIndex = ExcelParseParamOfSubtotalXml.ToIndex(endCol);
                if (endColIndex > excelColsMax)
                {
                    endColIndex = excelColsMax;
                }
                for (int l = ExcelParseParamOfSubtotalXml.ToIndex(startCol); l <= endColIndex; l++)
                {
                    address = ExcelParseParamOfSubtotalXml.ToName(l) + summaryRow.ToString();
                    value = this.GetCellValue(ref cell, address);
                    if (cell != null)
                    {
                        // Group label cells are the cells on the summary row that hold a value but
                        // no formula, such as the text beside a total. The header of each such
                        // column is joined into the answer.
                        if (cell.Descendants<CellFormula>().FirstOrDefault<CellFormula>() == null && !string.IsNullOrEmpty(value))
                        {
                            address = ExcelParseParamOfSubtotalXml.ToName(l) + (belowHeaderRow - 1).ToString();
                            value = this.GetCellValue(ref cell, address);
                            ksAnswerTxt = (string.IsNullOrEmpty(ksAnswerTxt) ? value : (ksAnswerTxt + "、" + value));
                        }
                    }
                }
                ksAnswerOfString.KsAnswerTxt = ksAnswerTxt;
            }
            else if (excelSubtotalEnu == ExcelSubtotalEnu.SubTotalDataShowPosition)
            {
                // The answer is the text "true" or "false", taken from the summary-row comparison
                // made above.
                if (totalsBelowData)
                {
                    ksAnswerOfString.KsAnswerTxt = "true";
                }
                else
                {
                    ksAnswerOfString.KsAnswerTxt = "false";
                }
            }
            return ksAnswerOfString;
        }

        /// <summary>
        /// Finds the cell by exact reference, hands it back through ExcelCell, and returns its
        /// text. Shared-string indexes are replaced by the string, and boolean values by TRUE or
        /// FALSE. A missing cell gives "".
        /// </summary>
        public string GetCellValue(ref Cell ExcelCell, string addressName)
        {
            // addressName must match CellReference exactly, so it must be upper case and have no
            // dollar signs, for example "C1".
            ExcelCell = this.sp.Worksheet.Descendants<Cell>().Where((Cell c) => c.CellReference == addressName).FirstOrDefault<Cell>();
            string text = "";
            if (ExcelCell != null)
            {
                text = ExcelCell.InnerText;
            }
            // Any exception raised while resolving the data type is swallowed, and the raw
            // InnerText is returned.
            try
            {
                if (((ExcelCell != null) ? ExcelCell.DataType : null) != null)
                {
                    CellValues? cellValues = ((ExcelCell != null) ? ExcelCell.DataType : null);
                    if (cellValues != null)
                    {
                        switch (cellValues.GetValueOrDefault())
                        {
                            case CellValues.Boolean:
                                {
                                    string a = text;
                                    // Booleans are stored as "0" or "1". Any text other than "0"
                                    // reads as TRUE.
                                    if (a == "0")
                                    {
                                        text = "FALSE";
                                    }
                                    else
                                    {
                                        text = "TRUE";
                                    }
                                    break;
                                }
                            case CellValues.SharedString:
                                {
                                    // For shared strings, the cell text is a zero-based index into
                                    // the shared string table, so "3" gives the fourth entry.
                                    // First throws when the workbook has no such part, and the
                                    // catch then leaves the index text as the result.
                                    SharedStringTablePart sharedStringTablePart = this.wbPart.GetPartsOfType<SharedStringTablePart>().First<SharedStringTablePart>();
                                    if (sharedStringTablePart != null)
                                    {
                                        text = sharedStringTablePart.SharedStringTable.ElementAt(int.Parse(text)).InnerText;
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
            catch
            {
            }
            return text;
        }

        /// <summary>
        /// Reads the letters as a base-26 number with digits A=1 to Z=26, then subtracts one: "AB"
        /// gives 1×26 + 2 − 1 = 27, and "A" gives 0. The check only requires one letter somewhere
        /// in the upper-cased input.
        /// </summary>
        public static int ToIndex(string columnName)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(columnName.ToUpper(), "[A-Z]+"))
            {
                throw new Exception("invalid parameter");
            }
            int num = 0;
            char[] array = columnName.ToUpper().ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                num += ((int)(array[i] - 'A' + '\u0001')) * (int)Math.Pow(26.0, (double)(array.Length - i - 1));
            }
            return num - 1;
        } 
        
        /// <summary>
        /// Inverse of ToIndex: it builds the letters from the last one to the first by inserting
        /// each at the front. For example, 0 gives "A", 25 gives "Z" and 26 gives "AA".
        /// </summary>
        public static string ToName(int index)
        {
            if (index < 0)
            {
                throw new Exception("invalid parameter");
            }
            List<string> list = new List<string>();
            do
            {
                // Every digit except the last letter is decremented first, because higher letters
                // count from A=1. Trace for 27: 27 % 26 = 1 gives "B" and index becomes 1. Then 1
                // is decremented to 0 and gives "A", so the result is "AB".
                if (list.Count > 0) index--;
                list.Insert(0, ((char)((int)(index % 26 + (int)'A'))).ToString());
                index = (index - index % 26) / 26;
            }
            while (index > 0);
            return String.Join(String.Empty, list.ToArray());
        }
    }
}
