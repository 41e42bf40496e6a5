// Stands in for the Spire.Xls library, which is not served here. Only what DocumentFixer calls:
// load a workbook, its worksheets, count rows and columns, delete rows and columns, save in the
// 2007 (Open XML) format. The work is done on the Open XML SDK; rows and columns count from 1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using X = DocumentFormat.OpenXml.Spreadsheet;

namespace Spire.Xls
{
    public enum ExcelVersion
    {
        Version2007
    }

    public class Workbook : IDisposable
    {
        private MemoryStream stream;
        private SpreadsheetDocument document;

        public List<Worksheet> Worksheets { get; } = new List<Worksheet>();

        public void LoadFromFile(string fileName, ExcelVersion version)
        {
            stream = new MemoryStream();
            using (var file = File.OpenRead(fileName))
            {
                file.CopyTo(stream);
            }
            document = SpreadsheetDocument.Open(stream, true);
            WorkbookPart wbPart = document.WorkbookPart;
            foreach (X.Sheet sheet in wbPart.Workbook.Descendants<X.Sheet>())
            {
                if (wbPart.GetPartById(sheet.Id) is WorksheetPart part)
                {
                    Worksheets.Add(new Worksheet(part.Worksheet));
                }
            }
        }

        public void SaveToFile(string fileName, ExcelVersion version)
        {
            Worksheets.ForEach(w => w.Save());
            document.Dispose();
            document = null;
            File.WriteAllBytes(fileName, stream.ToArray());
        }

        public void Dispose()
        {
            document?.Dispose();
            stream?.Dispose();
        }
    }

    public class Worksheet
    {
        private readonly X.Worksheet sheet;

        internal Worksheet(X.Worksheet sheet)
        {
            this.sheet = sheet;
        }

        private X.SheetData Data => sheet.GetFirstChild<X.SheetData>();

        /// <summary>The numbers of the rows from the first to the last one in use.</summary>
        public IEnumerable<int> Rows => Enumerable.Range(1, Data.Elements<X.Row>().Select(r => (int)r.RowIndex.Value).DefaultIfEmpty(0).Max());

        /// <summary>The numbers of the columns from the first to the last one in use.</summary>
        public IEnumerable<int> Columns => Enumerable.Range(1, Data.Descendants<X.Cell>().Select(c => ColumnOf(c.CellReference)).DefaultIfEmpty(0).Max());

        /// <summary>Deletes count rows from row index on and moves the rows below up.</summary>
        public void DeleteRow(int index, int count)
        {
            foreach (X.Row row in Data.Elements<X.Row>().ToList())
            {
                int r = (int)row.RowIndex.Value;
                if (r >= index && r < index + count)
                {
                    row.Remove();
                }
                else if (r >= index + count)
                {
                    row.RowIndex = (uint)(r - count);
                    foreach (X.Cell cell in row.Elements<X.Cell>())
                    {
                        cell.CellReference = ColumnName(ColumnOf(cell.CellReference)) + (r - count);
                    }
                }
            }
        }

        /// <summary>Deletes count columns from column index on and moves the columns to the right left.</summary>
        public void DeleteColumn(int index, int count)
        {
            foreach (X.Row row in Data.Elements<X.Row>())
            {
                row.Spans = null;
                foreach (X.Cell cell in row.Elements<X.Cell>().ToList())
                {
                    int c = ColumnOf(cell.CellReference);
                    if (c >= index && c < index + count)
                    {
                        cell.Remove();
                    }
                    else if (c >= index + count)
                    {
                        cell.CellReference = ColumnName(c - count) + row.RowIndex.Value;
                    }
                }
            }
        }

        internal void Save()
        {
            sheet.Save();
        }

        private static int ColumnOf(string reference)
        {
            return reference.TakeWhile(char.IsLetter).Aggregate(0, (n, ch) => n * 26 + char.ToUpper(ch) - 'A' + 1);
        }

        private static string ColumnName(int column)
        {
            string name = "";
            for (; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }
    }
}
