/*
 * Abstract base for pivot table find parameters: the sheet by name or alias, a value field by its
 * display name, and optional cell, range and find text used in the comparison.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam
{
    using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;
    using System;

    public abstract class AbstracExcelParamOfPivotTable : AbstractFindParseParam
    {
        public string SheetName { get; set; }
        public int SheetNameAlias { get; set; }
        /// <summary>
        /// OfficeXml、SrcXml、WpsXml
        /// 在数据透视表中字段名：值字段设置》选项》名称，其中的名称就是该该属性值
        /// </summary>
        public string ExcelFieldName { get; set; }
        /// <summary>
        ///  FilterIndexNum为从0开始的数，如果要比较第一个项的话，就设置为0
        /// </summary>
        public int FilterIndexNum { get; set; }
        /// <summary>
        /// PivotTablesNum is a plain int, so a parameter that never sets it reads 0.
        /// </summary>
        public int PivotTablesNum { get; set; }
        public string ExcelFieldType { get; set; }
        public string SourceName { get; set; }
        public string Cell { get; set; }
        public string Range { get; set; }
        public string Find { get; set; }
    }

}
