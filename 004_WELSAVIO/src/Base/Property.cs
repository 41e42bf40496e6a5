/*
 * Key-value row mapped by SqlSugar to tb_property; Key is the primary key and Value may be null.
 */
using SqlSugar;

namespace WELSAVIO.Base
{
    [SugarTable("tb_property")]
    public class Property
    {
        [SugarColumn(IsPrimaryKey = true, ColumnDataType = "TEXT", Length = int.MaxValue)]
        public string Key { get; set; }
        [SugarColumn(IsNullable = true, ColumnDataType = "TEXT", Length = int.MaxValue)]
        public string Value { get; set; }
    }
}
