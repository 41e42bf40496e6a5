using Microsoft.Office.Interop.Excel;
using TALVEVEX.DorsaLin.Log;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com
{
    /// <summary>
    /// 表的扩展属性查找和解析相关参数类的Com实现（暂实现的为格式类型的扩展属性查找和解析相关参数类）
    /// </summary>
    public class ExcelParseParamOfTableCom : AbstracExcelParamOfTable
    {
    }
}
