/*
 * Extends the inherited table settings with a linked Excel name, a Find string and a Count. None
 * of these three gets a starting value, so Count is 0 and the strings are null until assigned.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam
{
    public  abstract   class AbstractWordParseParamOfTableTestRowCol : AbstractWordParseParamOfTable
    {
        /// <summary>
        /// 外部Excel表格名称
        /// </summary>
        public string LinkedExcelName
        {
            get;
            set;
        }
        /// <summary>
        /// 查找比较字段
        /// </summary>
        public string Find
        {
            get;
            set;
        }
        /// <summary>
        /// 比对行、列数
        /// </summary>
        public int Count
        {
            get;
            set;
        }
}
}
