/*
 * Checks that DocumentFixer.FixExcel returns true for a workbook whose styles part is over 4 MB
 * and shrinks its data. The sheet gets rows 1, 2000 and 2003 with 52 numeric cells each.
 * Afterwards only rows up to 2000 and the first 50 cells of each row may remain.
 */
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using SYNETOR.QB.FileOperationItem.Mark.MsOffice.QuestItem;
using Xunit;

namespace Tests.Excel
{
    public class DocumentFixerTests
    {
        [Fact]
        public void FixExcelTrimsAWorkbookWithOversizedStylesToTheFirst2000RowsAnd50Columns()
        {
            string path = ExcelBook.Create((wb, ws) =>
            {
                var data = ws.Worksheet.GetFirstChild<SheetData>();
                data.RemoveAllChildren();
                foreach (int r in new[] { 1, 2000, 2003 })
                {
                    // Each cell holds r * 100 + c, so the last cell kept in row 2000, column 50,
                    // holds 200050 and is AX2000.
                    data.Append(new Row(Enumerable.Range(1, 52).Select(c => ExcelBook.Num(ExcelBook.Col(c) + r, r * 100 + c))) { RowIndex = (uint)r });
                }
                // styles.xml over 4 MB
                using (var writer = new StreamWriter(wb.AddNewPart<WorkbookStylesPart>().GetStream()))
                {
                    // Each xf entry is 53 characters, so 90,000 of them make about 4.77 million
                    // bytes, above 4 MB.
                    writer.Write("<styleSheet xmlns='http://schemas.openxmlformats.org/spreadsheetml/2006/main'><cellXfs>" + string.Concat(Enumerable.Repeat("<xf numFmtId='0' fontId='0' fillId='0' borderId='0'/>", 90000)) + "</cellXfs></styleSheet>");
                }
            });

            Assert.True(DocumentFixer.FixExcel(path));

            using (var doc = SpreadsheetDocument.Open(path, false))
            {
                var rows = doc.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Row>().ToList();
                Assert.Equal(new uint[] { 1, 2000 }, rows.Select(r => r.RowIndex.Value));
                Cell last = rows.Last().Elements<Cell>().Last();
                Assert.Equal(50, rows.Last().Elements<Cell>().Count());
                Assert.Equal("AX2000", last.CellReference.Value);
                Assert.Equal("200050", last.CellValue.Text);
            }
        }
    }
}
