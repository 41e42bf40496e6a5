/*
 * Chooses the scoring-rule parser for one score point from a numeric office type and a keyword,
 * and returns a new instance on each call. OfficeParseQuestScoreXml.ParseXml calls GetParserByType
 * once per MarkRuleGroup element and throws when it gets null back. The keyword "Common" is
 * checked first and applies to every office type. Otherwise codes 1 and 4 select parsers from the
 * Word namespace, 2 and 5 select the Excel-prefixed parsers, and 3 and 6 select the Ppt-prefixed
 * ones. Every parser except the Common one gets the caller's parseType set as its ParseType.
 */
using TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Excel;
using TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Word;
using TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Ppt;
using TALVEVEX.DorsaLin.DorsaLinRule;
using SYNETOR.QB.FileOperationItem.Mark.MsOffice.Common;
using SYNETOR.QB.FileOperationItem.Mark.MsOffice.QuestXmlParse.Ppt;
using System;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse
{
    /// <summary>
    /// Has no fields. All its work is the one static lookup below.
    /// </summary>
    public class MsOfficeXmlSimpleFactory
    {
        /// <summary>
        /// Returns a new parser or null. Each test compares the whole keyword ignoring case, so
        /// "Table" does not match "TableTest", and the first test that matches returns at once.
        /// Example: GetParserByType(5, "chart", 2) fails the Common test, enters the 2/5 branch,
        /// matches "Chart" and returns ParseScoringOfExcelCharts with ParseType 2. A null wepType
        /// fails every comparison and yields null.
        /// </summary>
        public static ParseScoringRuleBase GetParserByType(int officeType, string wepType, int parseType)
        {
            //公共类
            if (wepType == "Common")
            {
                // The test above uses ==, so unlike the others it is case-sensitive. "common"
                // falls through to the office-type branches, none of which has that keyword, so
                // the method returns null. ParseType is not assigned on this parser.
                return new ParseScoringOfCommon();
            }

            // Codes 1 and 4 share one branch, as do 2 and 5, and 3 and 6. Any other code skips all
            // three branches and reaches the final null.
            if (1 == officeType || 4 == officeType)
            {
                // The same keyword can build a different class in another branch, so the office
                // type decides which class a keyword produces.
                if ("ParaFind".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfParaFind() { ParseType = parseType };
                }
                if ("TextFrameFind".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfTextFrameFind() { ParseType = parseType};
                }
                if ("PageSetup".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfPageSetup() { ParseType = parseType};
                }
                if ("FormatParaGraph".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfFormatParaGraph() { ParseType = parseType };
                }
                if ("Document".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfDocument() { ParseType = parseType };
                }
                if ("TableTestRowCol".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfTableTestRowCol() { ParseType = parseType };
                }
                if ("TableSelectRowCol".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfTableSelectRowCol() { ParseType = parseType };
                }
                if ("FormatPicture".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfFormatPicture() { ParseType = parseType };
                }
                if ("SmartArt".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfSmartArt() { ParseType = parseType };
                }
                if ("Chart".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    // The Excel and Ppt branches use this keyword too, but here it builds the Word
                    // ParseScoringOfChart, which reads ChartNum, SeriesIndex and the series-point
                    // attributes.
                    return new ParseScoringOfChart() { ParseType = parseType };
                }
                if ("Shape".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfShape() { ParseType = parseType };
                }
                if ("TableTest".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfTableTest() { ParseType = parseType };
                }
                if ("Custom".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfCustom() { ParseType = parseType };
                }

            }
            else if (2 == officeType || 5 == officeType)
            {
                // "ParaFind", "Chart", "PageSetup" and "Custom" also appear in the Word branch,
                // but here they produce the Excel-prefixed classes.
                if ("ParaFind".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfExcelParaFind() { ParseType = parseType };
                }
                if ("Border".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfExcelBorder() { ParseType = parseType };
                }
                if ("FormatCondition".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfExcelFormatCondition() { ParseType = parseType };
                }
                if ("WorksheetTab".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfExcelWorksheetTab() { ParseType = parseType };
                }
                if ("Chart".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    // In this branch "Chart" builds the plural-named ParseScoringOfExcelCharts.
                    return new ParseScoringOfExcelCharts() { ParseType = parseType };
                }
                if ("ParaFont".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfExcelParaFont() { ParseType = parseType };
                }
                if ("Subtotal".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfExcelSubtotal() { ParseType = parseType };
                }
                if ("Table".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfExcelTable() { ParseType = parseType };
                }
                if ("PivotTable".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfExcelPivotTable() { ParseType = parseType };
                }
                if ("ParaTitleFind".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfExcelParaTitleFind() { ParseType = parseType };
                }
                if ("Workbook".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfExcelWorkbook() { ParseType = parseType };
                }
                // "Sheet" maps to ParseScoringOfExcelWorkOrChartsheetTab, not to the WorksheetTab
                // parser above. The two keywords are distinct.
                if ("Sheet".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfExcelWorkOrChartsheetTab() { ParseType = parseType };
                }
                if ("PageSetup".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfExcelPageSetup() { ParseType = parseType };
                }
                if ("Custom".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfExcelCustom() { ParseType = parseType };
                }
            }
            else if (3 == officeType || 6 == officeType)
            {
                // "Table", "SmartArt", "Chart" and "Shape" repeat keywords from the other branches
                // but build Ppt-prefixed classes here.
                if ("SlideFind".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfPptSlideFind() { ParseType = parseType };
                }
                if ("Body".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfPptBody() { ParseType = parseType };
                }
                if ("Transition".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfPptTransition() { ParseType = parseType };
                }
                if ("Table".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfPptTable() { ParseType = parseType };
                }
                if ("SmartArt".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfPptSmartArt() { ParseType = parseType };
                }
                if ("CustShow".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfPptCustShow() { ParseType = parseType };
                }
                if ("AnimationSetting".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfPptAnimationSetting() { ParseType = parseType };
                }
                if ("SlideMasterEffect".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfPptSlideMasterEffect() { ParseType = parseType };
                }
                if ("TextEffect".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfPptTextEffect() { ParseType = parseType };
                }
                if ("ShapePicExist".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfPptShapePicExist() { ParseType = parseType };
                }
                if ("Chart".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfPptChart() { ParseType = parseType };
                }
                if ("Shape".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfPptShape() { ParseType = parseType };
                }
                // The keyword "ParseAllProps" differs from the class name
                // ParseScoringOfPptParseProps, so a search for one will not find the other.
                if ("ParseAllProps".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfPptParseProps() { ParseType = parseType };
                }
                if ("SlideCustom".Equals(wepType, StringComparison.OrdinalIgnoreCase))
                {
                    return new ParseScoringOfPptSlideCustom() { ParseType = parseType };
                }
            }


            // Reached for an unknown office type, for a keyword unknown within a known type, or
            // for a null keyword. ParseXml turns this into an IllegalMarkParamException.
            return null;
        }
    }

}
