using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam
{
    public abstract class AbstractWordParseParamOfTable : AbstractFindParseParam
    {
        
        /// <summary>
        /// CellsType defaults to "-1", which means any cell text type. Table, row and column
        /// indexes default to 1.
        /// </summary>
        public AbstractWordParseParamOfTable()
        {
            TableNo = 1;
            Row = 1;
            Col = 1;
            CellsType = "-1";
        }

        /// <summary>
        /// 第几个表格
        /// </summary>
        public int TableNo { get; set; }
        /// <summary>
        /// 索引行号
        /// </summary>
        public int Row { get; set; }
        /// <summary>
        /// 索引列号
        /// </summary>
        public int Col { get; set; }
        /// <summary>
        /// 需要比较的列,通过数字进行表达，逗号分隔like:1,2
        /// </summary>
        public string ColsToBeCompared { get; set; }
        /// <summary>
        /// 单元格文本类型 数字或者字母 -1(任意)、1(数字)、int.MaxValue(字母)
        /// </summary>
        public string CellsType { get; set; }
        /// <summary>
        /// 形状名称
        /// </summary>
        public string ShapeName { get; set; }
        /// <summary>
        /// 形状类型
        /// </summary>
        public string ShapeType { get; set; }
    }
}
