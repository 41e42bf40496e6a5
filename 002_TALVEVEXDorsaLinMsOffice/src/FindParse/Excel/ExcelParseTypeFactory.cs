/*
 * Maps an integer parse type to a parser object for one Excel feature: paragraph finding, borders,
 * conditional formats, sheet tabs, charts, title finding, fonts, subtotals, tables, page setup,
 * pivot tables, workbooks, or work-or-chart sheet tabs. Each method checks only whether parseType
 * equals 1. That value picks one implementation, usually one with a Com suffix or from the Com
 * namespace. Any other value, including 0 or a negative number, takes the else branch, which for
 * several features returns the OpenXml (Xml suffix) parser. The methods are static and hold no
 * state, so each call returns a new parser instance for the caller to set up.
 */
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.OpenXml;
using System;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel
{
    public class ExcelParseTypeFactory
    {
        public static AbstractExcelParseParamOfParaFind GetParserOfExcelParaFindByType(int parseType)
        {
            if (parseType == 1)
                return new TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com.ExcelParseParamOfParaFindCom();
            else
                return new ExcelParseParamOfParaFindXml();
        }

        public static AbstractExcelParseParamOfBorder GetParserOfExcelBorderByType(int parseType)
        {
            if (parseType == 1)
                return new ExcelParseParamOfBorderCom();
            else
                throw new NotImplementedException();
        }

        public static AbstractExcelParseParamOfFormatCondition GetParserOfExcelFormatConditionByType(int parseType)
        {
            if (parseType == 1)
                return new ExcelParseParamOfFormatConditionCom();
            else
                return new ExcelParseParamOfFormatConditionXml();
        }

        public static AbstractExcelParseParamOfWorkSheetTab GetParserOfExcelWorkSheetTabByType(int parseType)
        {
            if (parseType == 1)
                return new TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com.ExcelParseParamOfWorkSheetTabCom();
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// Type 1 gives the chart parser from the Com namespace. Any other type gives
        /// ExcelParseParamOfChartsXml, which reads a SpreadsheetDocument package instead.
        /// </summary>
        public static AbstracExcelParseParamOfCharts GetParserOfExcelChartsTabByType(int parseType)
        {
            if (parseType == 1)
                return new TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com.ExcelParseParamOfCharts();
            else
                return new ExcelParseParamOfChartsXml();
        }

        public static AbstracExcelParamOfParaTitleFind GetParserOfExcelParaTitleFind(int parseType)
        {
            if (parseType == 1)
                return new ExcelParseParamOfParaTitleFindCom();
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// For type 1 the returned class has no Com suffix in its name, unlike most others here.
        /// Every other type gets the Xml variant.
        /// </summary>
        public static AbstracExcelParamOfParaFont GetParserOfParaFontByType(int parseType)
        {
            if (parseType == 1)
                return new ExcelParseParamOfParaFont();
            else
                return new ExcelParseParamOfParaFontXml();
        }

        public static AbstracExcelParamOfSubtotal GetParserOfSubtotalByType(int parseType)
        {
            if (parseType == 1)
                throw new NotImplementedException();
            else
                return new ExcelParseParamOfSubtotalXml();
        }

        public static AbstracExcelParamOfTable GetParserOfTableByType(int parseType)
        {
            if (parseType == 1)
                return new ExcelParseParamOfTableCom();
            else
                throw new NotImplementedException();
        }

        public static AbstracExcelParamOfPageSetup GetParserOfPageSetup(int parseType)
        {
            if (parseType == 1)
                return new ExcelParseParamOfPageSetupCom();
            else
                throw new NotImplementedException();
        }

        public static AbstracExcelParamOfPivotTable GetParserOfPivoTableByType(int parseType)
        {
            if (parseType == 1)
                return new ExcelParseParamOfPivotTableCom();
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// Workbook parsing has both variants: 1 returns the Com parser and any other value returns
        /// the OpenXml one.
        /// </summary>
        public static AbstractExcelParseParamOfWorkbook GetParserOfWorkbookByType(int parseType)
        {
            if (parseType == 1)
                return new ExcelParseParamOfWorkbookCom();
            else
                return new ExcelParseParamOfWorkbookXml();
        }

        public static AbstractExcelParseParamOfWorkOrChartSheetTab GetParserOfExcelWorkOrChartSheetTabByType(int parseType)
        {
            if (parseType == 1)
                return new ExcelParseParamOfWorkOrChartSheetTabCom();
            else
                throw new NotImplementedException();
        }
    }
}
