/*
 * Checks single Excel rule types read through Open XML. Each case is marked on a workbook from
 * ExcelBook.Create, with a callback that adds just the parts the rule reads. Every positive case
 * must reach the full score of 2. The last test expects the border rule to throw
 * NotImplementedException when parsed with ParseType 2.
 */
using System;
using System.IO;
using System.Xml;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Excel;
using Xunit;

namespace Tests.Excel
{
    public class ExcelRuleTests
    {
        /// <summary>
        /// Passes the details text as the assertion message, so a failed mark shows what was read.
        /// </summary>
        static void AssertFull((double score, string details) result)
        {
            Assert.True(result.score == 2, result.details);
        }

        [Fact]
        public void ParaFindReadsTheValueOfAFormulaCell()
        {
            // C4 holds a SUBTOTAL formula with a cached 170, so the rule must read the stored
            // value rather than the formula text.
            AssertFull(ExcelBook.Mark(new ParseScoringOfExcelParaFind(), "<R FullScore='2' PropKey='FindContent' SheetName='成绩' Row='C4' StdAnswer='170'/>", ExcelBook.Create()));
        }

        [Fact]
        public void ParaFindReadsThePrintScaling()
        {
            string PrintSetting(bool fitToPage, PageSetup pageSetup) => ExcelBook.Create((wb, ws) =>
            {
                // SheetProperties goes in at index 0 because the worksheet schema puts sheetPr
                // before the dimension and sheet data; pageSetup belongs after the sheet data, so
                // appending it keeps the order.
                ws.Worksheet.InsertAt(new SheetProperties(new PageSetupProperties { FitToPage = fitToPage }), 0);
                if (pageSetup != null) ws.Worksheet.Append(pageSetup);
            });
            AssertFull(ExcelBook.Mark(new ParseScoringOfExcelParaFind(), "<R FullScore='2' PropKey='PrintSetting' SheetName='成绩' StdAnswer='缩放75%'/>", PrintSetting(false, new PageSetup { Scale = 75 })));
            // Fit to page without a page setup keeps the default of one page.
            AssertFull(ExcelBook.Mark(new ParseScoringOfExcelParaFind(), "<R FullScore='2' PropKey='PrintSetting' SheetName='成绩' StdAnswer='工作表调为一页'/>", PrintSetting(true, null)));
        }

        [Fact]
        public void SubtotalReadsFunctionCategoryAndSummaryItem()
        {
            // All four child rules must hold under And; the expected function number 9 is the
            // first argument of the SUBTOTAL formulas in C4 and C5, and the category field is the
            // header held as a shared string in A1.
            AssertFull(ExcelBook.Mark(new ParseScoringOfExcelSubtotal(), "<R FullScore='2' LogicOper='And'>" +
                "<R PropKey='SummaryWay' SheetName='成绩' StdAnswer='9'/><R PropKey='CategoryField' SheetName='成绩' StdAnswer='班级'/>" +
                "<R PropKey='SummaryItem' SheetName='成绩' StdAnswer='成绩'/><R PropKey='SubTotalDataShowPosition' SheetName='成绩' StdAnswer='true'/></R>", ExcelBook.Create()));
        }

        [Fact]
        public void WorkbookReadsSheetsAndAuthor()
        {
            // Creator and Category are set in the callback while the package is still open, so
            // they are saved with it and the expected answer lists both.
            string path = ExcelBook.Create((wb, ws) => { wb.OpenXmlPackage.PackageProperties.Creator = "张老师"; wb.OpenXmlPackage.PackageProperties.Category = "考试"; });
            AssertFull(ExcelBook.Mark(new ParseScoringOfExcelWorkbook(), "<R FullScore='2' LogicOper='And'><R PropKey='IsExistSheet' Find='成绩' StdAnswer='true'/>" +
                "<R PropKey='IsExistSheet' Find='别的' StdAnswer='false'/><R PropKey='PackageProperties' StdAnswer='作者：张老师|类型：考试'/></R>", path));
        }

        [Fact]
        public void ParaFontReadsTheFilterRange()
        {
            // The filter range is a hidden _xlnm._FilterDatabase name scoped by LocalSheetId 0 to
            // the first sheet, and the expected answer drops the sheet name and dollar signs.
            string path = ExcelBook.Create((wb, ws) => wb.Workbook.Append(new DefinedNames(new DefinedName("成绩!$A$1:$C$5") { Name = "_xlnm._FilterDatabase", LocalSheetId = 0, Hidden = true })));
            AssertFull(ExcelBook.Mark(new ParseScoringOfExcelParaFont(), "<R FullScore='2' PropKey='FilterDatabaseRange' SheetName='成绩' StdAnswer='A1:C5'/>", path));
            // A workbook without defined names has no criteria range.
            AssertFull(ExcelBook.Mark(new ParseScoringOfExcelParaFont(), "<R FullScore='2' PropKey='CriteriaRange' SheetName='成绩' StdAnswer=''/>", ExcelBook.Create()));
        }

        [Fact]
        public void FormatConditionReadsTheRuleFormatOfItsRange()
        {
            string path = ExcelBook.Create((wb, ws) =>
            {
                // The only differential format, at index 0, is bold with colour FFFF0000; FormatId
                // = 0 on the rule points at it.
                wb.AddNewPart<WorkbookStylesPart>().Stylesheet = new Stylesheet(new DifferentialFormats(new DifferentialFormat(new Font(new Bold(), new Color { Rgb = "FFFF0000" }))));
                // The conditionalFormatting element is inserted straight after SheetData, where
                // the worksheet schema expects it, and covers C2:C3, matching Row C2 to Range C3
                // in the rule.
                ws.Worksheet.InsertAfter(new ConditionalFormatting(new ConditionalFormattingRule(new Formula("85")) { Type = ConditionalFormatValues.CellIs, Operator = ConditionalFormattingOperatorValues.GreaterThan, FormatId = 0, Priority = 1 })
                { SequenceOfReferences = new ListValue<StringValue> { InnerText = "C2:C3" } }, ws.Worksheet.GetFirstChild<SheetData>());
            });
            AssertFull(ExcelBook.Mark(new ParseScoringOfExcelFormatCondition(), "<R FullScore='2' LogicOper='And'><R PropKey='FormatConditionsColor' SheetName='成绩' Row='C2' Range='C3' StdAnswer='FFFF0000'/>" +
                "<R PropKey='FormatConditionsBold' SheetName='成绩' Row='C2' Range='C3' StdAnswer='true'/></R>", path));
        }

        [Fact]
        public void ChartsReadsTheSeriesThemeColour()
        {
            // lumMod 75000 keeps 75% of the luminance, which the expected answer names as 25%
            // darker.
            AssertFull(ExcelBook.Mark(new ParseScoringOfExcelCharts(), "<R FullScore='2' PropKey='SeriesInteriorSolidThemeColor' SheetName='成绩' FndChartIndex='1' StdAnswer='蓝色 强调文字颜色 1,深色 25%'/>", ChartBook("<a:lumMod val='75000'/>")));
            // A lighter tint is stored as a modulation with an offset, and the offset is the tint.
            AssertFull(ExcelBook.Mark(new ParseScoringOfExcelCharts(), "<R FullScore='2' PropKey='SeriesInteriorSolidThemeColor' SheetName='成绩' FndChartIndex='1' StdAnswer='蓝色 强调文字颜色 1,淡色 40%'/>", ChartBook("<a:lumMod val='60000'/><a:lumOff val='40000'/>")));
            // Find_SeriesIndex 2 selects the second series, whose accent2 fill has no shade; the
            // empty shade string leaves the first series unshaded too.
            AssertFull(ExcelBook.Mark(new ParseScoringOfExcelCharts(), "<R FullScore='2' PropKey='SeriesInteriorSolidThemeColor' SheetName='成绩' FndChartIndex='1' Find_SeriesIndex='2' StdAnswer='红色 强调文字颜色 2'/>", ChartBook("")));
        }

        /// <summary>
        /// Adds a theme part, a drawing part linked from the worksheet by relationship id, and a
        /// bar chart with two series, the first filled with accent1 plus the given shade elements.
        /// </summary>
        static string ChartBook(string shade) => ExcelBook.Create((wb, ws) =>
        {
            Write(wb.AddNewPart<ThemePart>(), "<a:theme xmlns:a='http://schemas.openxmlformats.org/drawingml/2006/main' name='Office 主题'><a:themeElements/></a:theme>");
            var drawing = ws.AddNewPart<DrawingsPart>();
            drawing.WorksheetDrawing = new DocumentFormat.OpenXml.Drawing.Spreadsheet.WorksheetDrawing();
            ws.Worksheet.Append(new Drawing { Id = ws.GetIdOfPart(drawing) });
            Write(drawing.AddNewPart<ChartPart>(), "<c:chartSpace xmlns:c='http://schemas.openxmlformats.org/drawingml/2006/chart' xmlns:a='http://schemas.openxmlformats.org/drawingml/2006/main'><c:chart><c:plotArea><c:barChart><c:barDir val='col'/>" +
                "<c:ser><c:idx val='0'/><c:order val='0'/><c:spPr><a:solidFill><a:schemeClr val='accent1'>" + shade + "</a:schemeClr></a:solidFill></c:spPr></c:ser>" +
                "<c:ser><c:idx val='1'/><c:order val='1'/><c:spPr><a:solidFill><a:schemeClr val='accent2'/></a:solidFill></c:spPr></c:ser></c:barChart></c:plotArea></c:chart></c:chartSpace>");
        });

        static void Write(OpenXmlPart part, string xml)
        {
            using (var writer = new StreamWriter(part.GetStream())) writer.Write(xml);
        }

        [Fact]
        public void ComOnlyRuleTypeIsRefusedWhenParsedAsXml()
        {
            var xml = new XmlDocument();
            xml.LoadXml("<R FullScore='2' PropKey='BorderSize' SheetName='成绩' Row='A1'/>");
            // The rule XML loads fine; the exception comes from PaseSrXml once ParseType is 2.
            Assert.Throws<NotImplementedException>(() => new ParseScoringOfExcelBorder { ParseType = 2 }.PaseSrXml(xml.DocumentElement));
        }
    }
}
