/*
 * Creates throwaway .xlsx files holding one sheet with a small class score table, and scores such
 * files through a rule parser. Create writes the shared strings, the five rows and the sheet
 * entry, then hands the workbook and worksheet parts to an optional callback before the package is
 * saved. Mark parses rule XML into a score point and scores the file at the given path, opened
 * read-only.
 */
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Xml;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.ScoringRule;

namespace Tests.Excel
{
    /// <summary>Builds small workbooks: one sheet "成绩" with a class/name/score table.</summary>
    static class ExcelBook
    {
        /// <summary>
        /// Turns a 1-based column number into letters in bijective base 26: 28 gives (27 % 26) = 1,
        /// 'B', then c = 27 / 26 = 1 gives 'A', so "AB"; zero or a negative number yields an empty
        /// string.
        /// </summary>
        public static string Col(int c)
        {
            string n = "";
            for (; c > 0; c = (c - 1) / 26) n = (char)('A' + (c - 1) % 26) + n;
            return n;
        }

        /// <summary>Marks the workbook as parsed by XML: parser, rule, score point, score and details.</summary>
        public static (double score, string details) Mark(ParseScoringRuleBase parser, string markRuleGroup, string path)
        {
            var xml = new XmlDocument();
            xml.LoadXml(markRuleGroup);
            // ParseType is set before PaseSrXml runs, so the rule is parsed for the XML reading
            // route.
            parser.ParseType = 2;
            var point = new ScorePointDefineOfMsOffice { ScoringRule = parser.PaseSrXml(xml.DocumentElement) };
            using (var doc = SpreadsheetDocument.Open(path, false))
            {
                // Tuple elements are evaluated left to right, so the details are taken after
                // GetScore and while the package is still open.
                return (point.GetScore(doc, path), point.GetScoreDetails());
            }
        }

        public static Cell Text(string r, string s) => new Cell { CellReference = r, DataType = CellValues.InlineString, InlineString = new InlineString(new Text(s)) };
        /// <summary>
        /// The cached value is stored next to the formula, so a reader sees 170 in C4 without
        /// recalculating.
        /// </summary>
        public static Cell Num(string r, double v, string formula = null) => new Cell { CellReference = r, CellFormula = formula == null ? null : new CellFormula(formula), CellValue = new CellValue(v.ToString()) };

        /// <summary>Rows: 班级|姓名|成绩, 一班|张三|90, 一班|李四|80, "一班 汇总"||SUBTOTAL, 总计||SUBTOTAL (A1:C5).</summary>
        public static string Create(Action<WorkbookPart, WorksheetPart> more = null)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            using (var doc = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                var wb = doc.AddWorkbookPart();
                wb.Workbook = new Workbook(new Sheets());
                var sst = wb.AddNewPart<SharedStringTablePart>();
                sst.SharedStringTable = new SharedStringTable(new SharedStringItem(new Text("班级")), new SharedStringItem(new Text("姓名")), new SharedStringItem(new Text("成绩")));
                var ws = wb.AddNewPart<WorksheetPart>("rId1");
                Cell S(string r, int i) => new Cell { CellReference = r, DataType = CellValues.SharedString, CellValue = new CellValue(i.ToString()) };
                ws.Worksheet = new Worksheet(new SheetDimension { Reference = "A1:C5" }, new SheetData(
                    new Row(S("A1", 0), S("B1", 1), S("C1", 2)) { RowIndex = 1 },
                    new Row(Text("A2", "一班"), Text("B2", "张三"), Num("C2", 90)) { RowIndex = 2 },
                    new Row(Text("A3", "一班"), Text("B3", "李四"), Num("C3", 80)) { RowIndex = 3 },
                    new Row(Text("A4", "一班 汇总"), Num("C4", 170, "SUBTOTAL(9,C2:C3)")) { RowIndex = 4 },
                    new Row(Text("A5", "总计"), Num("C5", 170, "SUBTOTAL(9,C2:C3)")) { RowIndex = 5 }));
                wb.Workbook.Sheets.Append(new Sheet { Name = "成绩", SheetId = 1, Id = "rId1" });
                more?.Invoke(wb, ws);
            }
            return path;
        }
    }
}
