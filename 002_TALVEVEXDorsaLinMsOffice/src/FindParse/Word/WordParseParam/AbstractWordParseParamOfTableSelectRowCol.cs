/*
 * Adds a Find string to the inherited table settings, in which TableNo, Row and Col start at 1 and
 * CellsType starts at "-1".
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam
{
    public  abstract   class AbstractWordParseParamOfTableSelectRowCol : AbstractWordParseParamOfTable
    {

        /// <summary>
        /// 查找比较字段
        /// </summary>
        public string Find
        {
            get;
            set;
        }
    }
}
