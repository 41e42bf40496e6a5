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
                for (int r = 1; r <= 2003; r++)
                {
                    data.Append(new Row(Enumerable.Range(1, 52).Select(c => ExcelBook.Num(ExcelBook.Col(c) + r, r * 100 + c))) { RowIndex = (uint)r });
                }
                // styles.xml over 4 MB
                wb.AddNewPart<WorkbookStylesPart>().Stylesheet = new Stylesheet(new CellFormats(Enumerable.Range(0, 80000).Select(i => new CellFormat { FontId = 0, FillId = 0, BorderId = 0, NumberFormatId = 0 })));
            });

            Assert.True(DocumentFixer.FixExcel(path));

            using (var doc = SpreadsheetDocument.Open(path, false))
            {
                var rows = doc.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Row>().ToList();
                Assert.Equal(2000, rows.Count);
                Cell last = rows.Last().Elements<Cell>().Last();
                Assert.Equal(50, rows.Last().Elements<Cell>().Count());
                Assert.Equal("AX2000", last.CellReference.Value);
                Assert.Equal("200050", last.CellValue.Text);
            }
        }
    }
}
