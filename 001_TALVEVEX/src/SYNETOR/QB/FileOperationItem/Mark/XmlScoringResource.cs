/*
 * Names the elements and attributes read from the scoring XML, and every constant's value repeats
 * its own name except RootNodeName. ParseScoringRuleBase reads the rule attributes of a
 * MarkRuleGroup through these names. Changing a value means attributes written under the old
 * spelling are no longer found, and the code reading them falls back to its defaults.
 */
namespace SYNETOR.QB.FileOperationItem.Mark
{
    /// <summary>
    /// 评分文件（XML）中的节点名和属性名
    /// </summary>
    public static class XmlScoringResource
    {
        public const string CellsType = "CellsType";
        public const string ChartNum = "ChartNum";
        public const string Col = "Col";
        public const string ColsToBeCompared = "ColsToBeCompared";
        public const string Count = "Count";
        public const string CustShowName = "CustShowName";
        public const string Define1 = "Define1";
        public const string Define2 = "Define2";
        public const string Define3 = "Define3";
        public const string Define4 = "Define4";
        public const string Define5 = "Define5";
        public const string Define6 = "Define6";
        public const string Define7 = "Define7";
        public const string Define8 = "Define8";
        public const string DropCapNum = "DropCapNum";
        public const string ExtendDefine = "ExtendDefine";
        public const string FileName = "FileName";
        public const string Find = "Find";
        public const string FindNum = "FindNum";
        public const string FindWordString = "FindWordString";
        public const string Find_Result = "Find_Result";
        public const string Find_SeriesPoints = "Find_SeriesPoints";
        public const string Find_SeriesPointsFormat = "Find_SeriesPointsFormat";
        public const string Find_TextFrameNum = "Find_TextFrameNum";
        public const string HeaderFooterIndex = "HeaderFooterIndex";
        public const string IsSingleMarkRule = "IsSingleMarkRule";
        public const string LinkedExcelName = "LinkedExcelName";
        public const string MainSequenceIndex = "MainSequenceIndex";
        public const string MarkRuleGroup = "MarkRuleGroup";
        public const string OfficeType = "OfficeType";
        public const string PageIndex = "PageIndex";
        public const string Para = "Para";
        public const string ParseType = "ParseType";
        public const string PassWord = "PassWord";
        public const string PicFrame = "PicFrame";
        public const string PictureName = "PictureName";
        public const string QuestCode = "QuestCode";
        public const string RelativeObj = "RelativeObj";
        public const string Row = "Row";
        public const string SectionNum = "SectionNum";
        public const string SectionsNum = "SectionsNum";
        public const string SeriesIndex = "SeriesIndex";
        public const string ShapeNum = "ShapeNum";
        public const string ShapeType = "ShapeType";
        public const string SlideNum = "SlideNum";
        public const string SmartArtNodeNum = "SmartArtNodeNum";
        public const string SmartArtNum = "SmartArtNum";
        public const string TableNo = "TableNo";
        public const string TextCharactor = "TextCharactor";
        public const string TextFrame = "TextFrame";
        public const string WepName = "WepName";
        public const string WepType = "WepType";
        /// <summary>
        /// The root element name is QuestItem, unlike the other constants, whose values repeat
        /// their names.
        /// </summary>
        public const string RootNodeName = "QuestItem";

        // 评分规则（MarkRuleGroup）：属性键、标准答案、比较运算符、分值和与/或组合
        public const string PropKey = "PropKey";
        /// <summary>
        /// Presence matters here: a rule without this attribute gets no standard answer at all,
        /// while an empty attribute gives an empty text answer.
        /// </summary>
        public const string StdAnswer = "StdAnswer";
        /// <summary>
        /// Only a value equal to ScoringConst.StdAnswerType_List splits the answer into a list on
        /// ScoringConst.StringSplitConst; any other value, or none, keeps a single text answer.
        /// </summary>
        public const string StdAnswerType = "StdAnswerType";
        /// <summary>
        /// Read as a number and cast to int, so a missing or non-numeric value becomes 0, and a
        /// value of 2.7 becomes 2; ValueType is read the same way.
        /// </summary>
        public const string OperType = "OperType";
        public const string ValueType = "ValueType";
        /// <summary>
        /// Only the text false, in any letter case, turns this off, so a missing attribute leaves
        /// case sensitivity on; IgnoreAllBlanks is read the same way.
        /// </summary>
        public const string CaseSensitive = "CaseSensitive";
        public const string IgnoreAllBlanks = "IgnoreAllBlanks";
        /// <summary>
        /// Read on both single and composite rules; a missing or unparsable value gives 0 points.
        /// </summary>
        public const string FullScore = "FullScore";
        /// <summary>
        /// Compared with ScoringConst.LogicOper_Or ignoring case; any other value, including a
        /// missing one, makes the group an And.
        /// </summary>
        public const string LogicOper = "LogicOper";

        // Excel：工作表、单元格范围、图表、表和透视表的查找参数
        public const string SheetName = "SheetName";
        public const string SheetNameAlias = "SheetNameAlias";
        public const string SheetNum = "SheetNum";
        public const string SheetIndex = "SheetIndex";
        public const string Range = "Range";
        public const string Cell = "Cell";
        public const string FindParams = "FindParams";
        public const string FindResult = "FindResult";
        public const string FindContent = "FindContent";
        public const string FormatString = "FormatString";
        public const string BorderType = "BorderType";
        public const string Find_FormatConditionsIndex = "Find_FormatConditionsIndex";
        public const string FndChartIndex = "FndChartIndex";
        public const string Find_SeriesIndex = "Find_SeriesIndex";
        public const string SeriesName = "SeriesName";
        public const string SortIndexNum = "SortIndexNum";
        public const string FndTableIndex = "FndTableIndex";
        public const string PivotTablesNum = "PivotTablesNum";
        public const string FilterIndexNum = "FilterIndexNum";
        public const string ExcelFieldName = "ExcelFieldName";
        public const string ExcelFieldType = "ExcelFieldType";
        public const string SourceName = "SourceName";

        // PowerPoint
        public const string SmartArtSubNodeNum = "SmartArtSubNodeNum";
        public const string WatermarkText = "WatermarkText";
        public const string ViewType = "ViewType";
    }
}
