/*
 * Abstract base for table find parameters: it names the sheet by name or numeric alias, and
 * FndTableIndex selects which table on that sheet is examined.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam
{
    using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
    using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;
    using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
    using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;

    public abstract class AbstracExcelParamOfTable : AbstractFindParseParam
    {
        public string SheetName { get; set; }
        public int SheetNameAlias { get; set; }
        public int FndTableIndex { get; set; }
    }
}
