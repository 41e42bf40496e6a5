/*
 * Defines the two exception types that steer marking: a per-point parameter error that carries a
 * code, and a file-level error that carries the file name. It also defines the enums for examinee
 * file type and parse method.
 */
using System;

namespace SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData
{
    /// <summary>
    /// 评分参数非法：该评分点记为错误，评分继续
    /// </summary>
    public class IllegalMarkParamException : Exception
    {
        public IllegalMarkParamException(string code, string msg) : base(msg)
        {
            Code = code;
            Msg = msg;
        }

        public string Code { get; private set; }

        public string Msg { get; private set; }
    }

    /// <summary>
    /// 考生文件评分出错：整个评分中止
    /// </summary>
    public class ScoringFileErrorException : Exception
    {
        /// <summary>
        /// The file name is quoted in front of the message, so file 'a.xlsx' with message 'x' gives
        /// the text 'a.xlsx'：x, while File keeps the bare name.
        /// </summary>
        public ScoringFileErrorException(string file, string msg) : base("'" + file + "'：" + msg)
        {
            File = file;
        }

        public string File { get; private set; }
    }

    public enum MarkExceptionErrorNo
    {
        WelsavioScoringXmlNotEncrpyType = 1
    }

    /// <summary>
    /// 考生文件类型
    /// </summary>
    public enum ECredentialFileType
    {
        OfficeWord = 1,
        OfficeExcel = 2,
        OfficePpt = 3,
        WPSWord = 4,
        WPSExcel = 5,
        WPSPpt = 6
    }

    /// <summary>
    /// 考生文件解析方式
    /// </summary>
    public enum EAnserFileParseType
    {
        ByCom = 1,
        ByXml = 2
    }
}
