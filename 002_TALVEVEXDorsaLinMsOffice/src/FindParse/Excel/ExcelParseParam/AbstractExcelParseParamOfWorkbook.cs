 /*
  * Abstract base for workbook-level find parameters; ExcelParseParamOfWorkbookXml treats Find as a
  * sheet name and SheetNameAlias as its numeric fallback.
  */
 namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam
{
    using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;
    using TALVEVEX.DorsaLin.Log;

    public abstract class AbstractExcelParseParamOfWorkbook : AbstractFindParseParam
    {
        /// <summary>
        /// 查找找属性
        /// FindSheetCount、IsExistSheet
        /// </summary>
        public string Find { get; set; }
        public int SheetNameAlias { get; set; }
    }
}
