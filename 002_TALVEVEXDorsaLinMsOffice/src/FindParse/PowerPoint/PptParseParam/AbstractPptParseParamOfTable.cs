/*
 * Parameters for table lookups. The constructor defaults slide, table, row, column and cells-count
 * type to 1, so an unset instance targets the first cell of the first table on the first slide.
 * Count starts at 0 and LinkedExcelName at null.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam
{
    public abstract class AbstractPptParseParamOfTable : AbstractFindParseParam
    {
        public AbstractPptParseParamOfTable()
        {
            this.SlideNum = 1;
            this.TableNum = 1;
            this.Row = 1;
            this.Col = 1;
            this.CellsType = 1;
        }

        public int SlideNum { get; set; }

        /// <summary>
        /// 表序号 1表示第一个表 2表示第二个表 依次递推
        /// </summary>
        public int TableNum { get; set; }


        /// <summary>
        /// 检测第几行 1表示第一行 2表示第二行 依次递推
        /// </summary>
        public int Row { get; set; }

        public int Col { get; set; }

        public int Count { get; set; }

        /// <summary>
        /// cells方法统计类型
        /// </summary>
        public int CellsType { get; set; }

        /// <summary>
        /// 链接的excel文件名称(去后缀)
        /// </summary>
        public string LinkedExcelName { get; set; }

    }
}
