using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Office
{
    /// <summary>
    /// Office文档的解析方式
    /// </summary>
    public class ParseTypeOfOffice
    {
        /// <summary>
        /// Com组件方式解析
        /// </summary>
        public const int TYPE_Comm = MsOfficeConst.ParseType_COM;
    }
}
