/*
 * Defines string constants that name the node kinds handled for Word, Excel and PowerPoint, plus
 * two integers that choose the parse mode. Several strings repeat across the groups, such as
 * "ParaFind", "Chart", "Custom", "Table", "SmartArt", "Shape" and "PageSetup", so a value on its
 * own does not tell which application it belongs to. ParseTypeFactory tests only ParseType_COM
 * (1). ParseType_XML (2) reaches the non-COM branch there only because it is not 1.
 */
namespace TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon
{
    public class MsOfficeConst
    {
        //Word节点处理

        #region Word节点对象常量

        //Word常量
        public const string WordType_ParaFind = "ParaFind";
        public const string WordType_TextFrameFind = "TextFrameFind";
        public const string WordType_PageSetup = "PageSetup";
        public const string WordType_FormatParaGraph = "FormatParaGraph";
        public const string WordType_Document = "Document";
        public const string WordType_TableTestRowCol = "TableTestRowCol";
        public const string WordType_TableSelectRowCol = "TableSelectRowCol";
        public const string WordType_FormatPicture = "FormatPicture";
        public const string WordType_SmartArt = "SmartArt";
        public const string WordType_Chart = "Chart";
        public const string WordType_Shape = "Shape";
        public const string WordType_TableTest = "TableTest";
        public const string WordType_Custom = "Custom";
        /// <summary>
        /// A single space. Unlike the other constants in this region, it does not name a node kind.
        /// </summary>
        public const string SplitString_Blank = " ";
        #endregion

        #region Excel节点对象常量

        //Excel常量
        public const string ExcelType_ParaFind = "ParaFind";
        public const string ExcelType_Border = "Border";
        /// <summary>
        /// The value is the singular "FormatCondition", even though the constant name is plural.
        /// </summary>
        public const string ExcelType_FormatConditions = "FormatCondition";
        /// <summary>
        /// The value "WorksheetTab" differs from the constant name, so compare against the constant
        /// rather than a literal.
        /// </summary>
        public const string ExcelType_WorkSheetName = "WorksheetTab";
        public const string ExcelType_Charts = "Chart";
        public const string ExcelType_ParaFont= "ParaFont";
        public const string ExcelType_Subtotal = "Subtotal";
        public const string ExcelType_Table = "Table";
        public const string ExcelType_PageSetup = "PageSetup";
        /// <summary>
        /// The names from here to ExcelSheet drop the ExcelType_ prefix. The value spells out
        /// "PivotTable" in full.
        /// </summary>
        public const string ExcelPivoTable= "PivotTable";
        public const string ExcelParaTitleFind = "ParaTitleFind";
        public const string ExcelWorkbook = "Workbook";
        public const string ExcelSheet = "Sheet";
        public const string ExcelType_Custom = "Custom";
        #endregion

        #region Ppt节点对象常量

        //Ppt常量
        public const string PptType_SlideFind = "SlideFind";
        public const string PptType_Body = "Body";
        public const string PptType_Transition = "Transition";
        public const string PptType_Table = "Table";
        public const string PptType_SmartArt = "SmartArt";
        public const string PptType_Chart = "Chart";
        public const string PptType_Shape = "Shape";
        /// <summary>
        /// The value is "ParseAllProps", not "ParseProps" as the name suggests.
        /// </summary>
        public const string PptType_ParseProps = "ParseAllProps";
        public const string PptType_CustShow = "CustShow";
        public const string PptType_AnimationSetting = "AnimationSetting";
        public const string PptType_SlideMasterEffect = "SlideMasterEffect";
        public const string PptType_TextEffect = "TextEffect";
        public const string PptType_ShapePicExist = "ShapePicExist";
        public const string PptType_SlideCustom = "SlideCustom";
        #endregion

        #region 解析方式指定常量

        /// <summary>
        /// 解析方式指定常量
        /// </summary>
        public const int ParseType_COM = 1;
        /// <summary>
        /// 解析方式指定常量
        /// </summary>
        public const int ParseType_XML = 2;

        #endregion
    }
}
