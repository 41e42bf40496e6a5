/*
 * Holds the fixed codes that scoring rules share, along with a few unit-conversion and string
 * helpers and the getters for tunable settings. The codes cover separators, operator codes,
 * value-type codes, document and file type names, result strings and result-sheet error codes.
 * Most setting getters read ScoringApp.config through GetAppSettingValue and keep the first usable
 * value in a private static field, so later calls skip the file. When a key is missing or empty,
 * the getter falls back to a built-in default. The helpers are stateless apart from those cached
 * fields, so callers can use them in any order.
 */
using log4net;
using System;
using System.Configuration;
using System.IO;
using System.Text;

namespace TALVEVEX.DorsaLin.CommonUtils
{
    /// <summary>
    /// Several groups reuse the same small integers: Oper_Equal and Compare_Equal are both 0, and
    /// Oper_Contains and Compare_Grt are both 1. The meaning of a code therefore depends on the
    /// field that holds it, such as an operator type or a value type, and not on the number alone.
    /// </summary>
    public class ScoringConst
    {
        #region 常量设置，需与排期文件定义保持一致
        /// <summary>
        /// 常量定义，逗号分隔
        /// </summary>
        public const string StringSplitConst = ",";

        /// <summary>
        /// 分号分隔符
        /// </summary>
        public const string SplitSemicolon = ";";
        /// <summary>
        /// 参数常量，查找全部，表格序号为-1
        /// </summary>
        public const int ParamsFindAll = -1;

        /// <summary>
        /// 参数常量，查找全部，表格序号为0
        /// </summary>
        public const int ParamsFindAllZero = 0;

        /// <summary>
        /// 评分详情参数分隔符
        /// </summary>
        public const string ScoringDetailParaSplitter = "%#@@#%";
        /// <summary>
        /// 评分规则中如果是判断题的答案分隔符
        /// </summary>
        public const string JudgeAnswerSplitter = "####";

        /// <summary>
        /// office类型
        /// </summary>
        public const int Office_Word = 1;
        /// <summary>
        /// office类型:excel
        /// </summary>
        public const int Office_Excel = 2;
        /// <summary>
        /// office类型:PPT
        /// </summary>
        public const int Office_Ppt = 3;
        /// <summary>
        /// office类型:kswps
        /// </summary>
        public const int Office_Wps = 4;
        /// <summary>
        /// office类型:exl
        /// </summary>
        public const int Office_Et = 5;
        /// <summary>
        /// office类型：ksppt
        /// </summary>
        public const int Office_Wpp = 6;

        /// <summary>
        ///ParseType： COM组件
        /// </summary>
        public const int ParseType_COM = 1;

        /// <summary>
        ///ParseType： XML解析
        /// </summary>
        public const int ParseType_XML = 2;


        /// <summary>
        /// 运算方式:等于,不区分大小写
        /// </summary>
        public const int Oper_Equal = 0;

        /// <summary>
        /// 运算方式：包含，不区分大小写
        /// </summary>
        public const int Oper_Contains = 1;


        /// <summary>
        /// 逻辑运算:与
        /// </summary>
        public const string LogicOper_And = "And";
        /// <summary>
        /// 逻辑运算：或
        /// </summary>
        public const string LogicOper_Or = "Or";

        /// <summary>
        /// 逻辑运算类型：且
        /// </summary>
        public const int LogicOperTypeAnd = 0;
        /// <summary>
        /// 逻辑运算类型：或者
        /// </summary>
        public const int LogicOperTypeOr = 1;

        /// <summary>
        /// 节点是否是叶子节点。1,不是叶子节点
        /// </summary>
        public const string IsNotLeaf = "1";
        /// <summary>
        /// 标准评分答案类型：SINGLE
        /// </summary>
        public const string StdAnswerType_Single = "0";
        /// <summary>
        /// 标准评分答案类型:List
        /// </summary>
        public const string StdAnswerType_List = "1";
        /// <summary>
        /// 值类型：string
        /// </summary>
        public const int ValueType_String = 0;
        /// <summary>
        /// 值类型：Int
        /// </summary>
        public const int ValueType_Int = 1;
        /// <summary>
        /// 值类型：Double
        /// </summary>
        public const int ValueType_Double = 2;
        /// <summary>
        /// 值类型：bool
        /// </summary>
        public const int ValueType_Bool = 3;

        /// <summary>
        /// 运算方式：等于
        /// </summary>
        public const int Compare_Equal = 0;

        /// <summary>
        /// 运算方式：大于
        /// </summary>
        public const int Compare_Grt = 1;
        /// <summary>
        /// 运算方式：大于等于
        /// </summary>
        public const int Compare_GrtEqual = 2;

        /// <summary>
        /// 运算方式：小于
        /// </summary>
        public const int Compare_Less = 3;
        /// <summary>
        /// 运算方式：小于等于
        /// </summary>
        public const int Compare_LessEqual = 4;
        /// <summary>
        /// 运算方式：不等于
        /// </summary>
        public const int Compare_NotEqual = 5;
        /// <summary>
        /// 运算方式：包含
        /// </summary>
        public const int Compare_Contains = 6;
        /// <summary>
        /// 运算方式：不包含
        /// </summary>
        public const int Compare_NotContains = 7;
        /// <summary>
        /// 运算方式：介于
        /// </summary>
        public const int Compare_Between = 8;
        /// <summary>
        /// 介于上下限的分隔符
        /// </summary>
        public const string BetweenSplitChar = "-";


        /// <summary>
        /// Double数据类型判定精度，0.01
        /// </summary>
        public const double Precision = 0.01;

        /// <summary>
        /// 按位判定方式:忽略全部
        /// </summary>
        public const int Scoring_IgnoreAll = 1;
        #endregion

        /// <summary>
        /// excel.sheet
        /// </summary>
        public const string ExcelSheet = "Excel.Sheet";

        /// <summary>
        /// 结果值为true
        /// </summary>
        public const string Result_True = "true";
        /// <summary>
        /// 结果值为False
        /// </summary>
        public const string Result_False = "false";

        /// <summary>
        /// 编译成功
        /// </summary>
        public const int Compile_Success = 0;
        #region 数据库、VFP文件类型
        /// <summary>
        /// 数据库类型：数据表结构
        /// </summary>
        public const string DB_TableSchema = "TableSchema";
        /// <summary>
        /// 数据库类型：Sql文件
        /// </summary>
        public const string DB_SqlQry = "SqlQry";
        /// <summary>
        /// 数据库类型：查询文件
        /// </summary>
        public const string DB_Query = "Query";
        /// <summary>
        /// 数据库类型：报表文件
        /// </summary>
        public const string DB_Report = "Report";
        /// <summary>
        /// 数据库类型：窗体文件
        /// </summary>
        public const string DB_Form = "Form";
        /// <summary>
        /// 数据库类型：表间关系文件
        /// </summary>
        public const string DB_Relation = "Relation";
        /// <summary>
        /// 数据库类型：控件文件
        /// </summary>
        public const string DB_Control = "Control";
        /// <summary>
        /// 数据库类型：其他文本文件
        /// </summary>
        public const string DB_Text = "Text";
        /// <summary>
        /// 数据库类型：宏文件
        /// </summary>
        public const string DB_Macro = "Macro";
        #endregion 数据库、VFP文件类型

        #region VFP文件类型
        /// <summary>
        /// VFP文件类型:Form
        /// </summary>
        public const string Vfp_Form = "Form";
        /// <summary>
        /// VFP文件类型:窗体程序
        /// </summary>
        public const string Vfp_FormProgram = "FormProgram";
        /// <summary>
        /// VFP文件类型:数据表记录
        /// </summary>
        public const string Vfp_DataRecord = "DataRecord";
        /// <summary>
        /// VFP文件类型:数据文件
        /// </summary>
        public const string Vfp_Data = "Data";
        /// <summary>
        /// VFP文件类型:DataTblView
        /// </summary>
        public const string Vfp_DataTblView = "DataTblView";
        /// <summary>
        /// VFP文件类型:Menu
        /// </summary>
        public const string Vfp_Menu = "Menu";
        /// <summary>
        /// VFP文件类型:Report
        /// </summary>
        public const string Vfp_Report = "Report";
        #endregion VFP文件类型

        #region 操作对象
        /// <summary>
        /// 通过网络操作文件类型：OperFileSys
        /// </summary>
        public const string OperNet_OperFileSys = "OperFileSys";
        /// <summary>
        /// 通过网络操作类型:Http
        /// </summary>
        public const string OperNet_Http = "Http";
        /// <summary>
        /// 通过Outlook操作邮件
        /// </summary>
        public const string OperNet_Outlook = "Outlook";

        /// <summary>
        /// 通过WinOs操作类型:OperFileSys
        /// </summary>
        public const string WinOs_OperFileSys = "WinOs";
        #endregion 操作对象

        #region 考试结果单错误代码
        /// <summary>
        /// 正常编码
        /// </summary>
        public const int ME_CODE_OK = 0;
        /// <summary>
        /// 运行时错误
        /// </summary>
        public const int ME_CODE_RUNTIME_ERROR = 1;
        /// <summary>
        /// 必须的类库文件未找到
        /// </summary>
        public const int ME_CODE_LIB_NOT_FOUND = 2;
        /// <summary>
        /// 必须的资源文件未找到
        /// </summary>
        public const int ME_CODE_RES_NOT_FOUND = 3;
        /// <summary>
        /// 参数错误、如命令行错误
        /// </summary>
        public const int ME_CODE_PARAM_ERROR = 4;
        /// <summary>
        /// 目标文件未找到
        /// </summary>
        public const int ME_CODE_TARGETFILE_NOT_FOUND = 5;
        /// <summary>
        /// 文件太大
        /// </summary>
        public const int ME_CODE_TARGETFILE_TOO_LARGE = 6;
        #endregion 考试结果单错误代码

        /// <summary>
        /// 磅值转换为毫米、厘米、磅或英寸，保留两位小数
        /// </summary>
        /// <param name="PointsNumb">磅值</param>
        /// <param name="transType">目标单位</param>
        /// <returns></returns>
        public static double PointsToCm_Mm_Inch(float PointsNumb, string transType)
        {
            // Any unit other than the four Chinese unit names falls through every branch, so the
            // result stays 0.
            double result = 0;
            if (transType == "毫米")
            {
                // One millimetre is about 2.835 points, because 72 points make 25.4 mm. For
                // example, 72 points gives 72 / 2.835 = 25.397, which rounds to 25.40.
                result = Math.Round(PointsNumb / 2.835, 2, MidpointRounding.AwayFromZero);
            }
            else if (transType == "厘米")
            {
                // One centimetre is about 28.35 points. For example, 72 points gives 2.5397, which
                // rounds to 2.54.
                result = Math.Round(PointsNumb / 28.35, 2, MidpointRounding.AwayFromZero);
            }
            else if (transType == "磅")
            {
                // A point value is already in the target unit, so it is only rounded to two
                // places, with midpoints rounded away from zero.
                result = Math.Round((double)PointsNumb, 2, MidpointRounding.AwayFromZero);
            }
            else if (transType == "英寸")
            {
                // One inch is 72 points. The division happens in float before the cast to double,
                // so 36 points gives 0.5 and 100 points gives 1.39.
                result = Math.Round((double)(PointsNumb / 72f), 2, MidpointRounding.AwayFromZero);
            }

            return result;
        }

        /// <summary>
        /// 缇转换为厘米，保留三位小数
        /// </summary>
        /// <param name="srcData"></param>
        /// <returns></returns>
        public static double ConvertToCm(short srcData)
        {
            // A twip is 1/1440 inch and an inch is 2.54 cm, so 720 twips gives 1.27 and 567 twips
            // gives 1.000125, which rounds to 1.0. The result keeps three decimal places, unlike
            // the two places in PointsToCm_Mm_Inch.
            return Math.Round(srcData * 2.54 / 1440d, 3, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 设置查找参数，为空时返回0
        /// </summary>
        /// <param name="strSrc"></param>
        /// <returns></returns>
        public static int SetFindParam(string strSrc)
        {
            // Null or empty maps to 0, the value of ParamsFindAllZero, so a rule with no index
            // behaves like an explicit 0.
            if (string.IsNullOrEmpty(strSrc))
            {
                return 0;
            }

            // Convert.ToInt32 throws FormatException for non-numeric text such as "abc". Only null
            // and empty are turned into a default.
            return Convert.ToInt32(strSrc);
        }

        /// <summary>
        /// 去除末尾的逗号分隔符
        /// </summary>
        /// <param name="strSrc"></param>
        /// <returns></returns>
        public static string RemoveLastSplitChar(string strSrc)
        {
            // Blank input, including text that is only whitespace, is returned unchanged instead
            // of being trimmed.
            if (string.IsNullOrWhiteSpace(strSrc))
            {
                return strSrc;
            }

            // Only one trailing comma is removed. For example, "1,2,3," becomes "1,2,3" and "a,,"
            // becomes "a,". This pairs with JoinToString, which ends every appended item with a
            // comma.
            if (strSrc.EndsWith(","))
            {
                return strSrc.Substring(0, strSrc.Length - 1);
            }

            return strSrc;
        }

        /// <summary>
        /// 将值追加到字符串中，数值保留两位小数，以逗号结尾
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="item"></param>
        public static void JoinToString(StringBuilder sb, object item)
        {
            // The numeric check uses double.TryParse under the current culture. That means "1e3"
            // also counts as a number and is written out as 1000.
            if (IsNumeric(item.ToString()))
            {
                // Math.Round without a mode rounds midpoints to even. For example, an item of
                // 3.14159 appends "3.14,", while text such as "abc" goes through the other branch
                // as "abc,".
                sb.Append(Math.Round(double.Parse(item.ToString()), 2).ToString() + ",");
            }
            else
            {
                sb.Append(item.ToString() + ",");
            }
        }

        /// <summary>
        /// 判断字符串是否为数值
        /// </summary>
        /// <param name="strSrc"></param>
        /// <returns></returns>
        public static bool IsNumeric(string strSrc)
        {
            // Empty or null text is rejected before parsing, so callers get false instead of a
            // parse attempt.
            if (string.IsNullOrEmpty(strSrc))
            {
                return false;
            }

            double value;
            return double.TryParse(strSrc, out value);
        }


        /// <summary>
        /// This cache and the two that follow use the empty string as "not yet loaded", so the
        /// first call to each getter fills them.
        /// </summary>
        private static string msOfficeKillProSetting = string.Empty;
        /// <summary>
        /// 关闭进程
        /// </summary>
        public const string KillPro_Yes = "1";

        /// <summary>
        /// 配置文件中能判断office进程是否被终结
        /// </summary>
        /// <returns></returns>
        public static string GetMsOfficeKillPro()
        {

            // Only the first call reads the file. Once the field holds a value, later changes to
            // ScoringApp.config are not seen until the process restarts.
            if (string.IsNullOrEmpty(msOfficeKillProSetting))
            {
                msOfficeKillProSetting = GetAppSettingValue("MsOfficeKillPro");
                // A missing key makes GetAppSettingValue return empty, so the setting defaults to
                // KillPro_Yes ("1"). Any other configured text is kept exactly as written.
                msOfficeKillProSetting = string.IsNullOrEmpty(msOfficeKillProSetting) ? KillPro_Yes : msOfficeKillProSetting;
            }

            return msOfficeKillProSetting;
        }

        /// <summary>
        /// This is the cached MsOfficeKillPro-style flag for the KsOfficeKillPro key, and it uses
        /// the same empty-means-unloaded rule.
        /// </summary>
        private static string ksOfficeKillProSetting = string.Empty;
        /// <summary>
        /// 判断WPS进程是否关闭
        /// </summary>
        /// <returns></returns>
        public static string GetKsOfficeKillPro()
        {
            // This getter follows the same load-once pattern as GetMsOfficeKillPro, with "1" as
            // the default when the key is absent.
            if (string.IsNullOrEmpty(ksOfficeKillProSetting))
            {
                ksOfficeKillProSetting = GetAppSettingValue("KsOfficeKillPro");
                ksOfficeKillProSetting = string.IsNullOrEmpty(ksOfficeKillProSetting) ? KillPro_Yes : ksOfficeKillProSetting;
            }

            return ksOfficeKillProSetting;
        }

        /// <summary>
        /// This is the cached flag for the PythonKillPro key, loaded on first use.
        /// </summary>
        private static string pythonKillProSetting = string.Empty;
        /// <summary>
        /// 判断python进程是否关闭
        /// </summary>
        /// <returns></returns>
        public static string GetPythonKillPro()
        {
            // Same load-once logic as the other process flags: an empty or missing key yields "1".
            if (string.IsNullOrEmpty(pythonKillProSetting))
            {
                pythonKillProSetting = GetAppSettingValue("PythonKillPro");
                pythonKillProSetting = string.IsNullOrEmpty(pythonKillProSetting) ? KillPro_Yes : pythonKillProSetting;
            }

            return pythonKillProSetting;
        }

        /// <summary>
        /// 评分详情展示类型
        /// </summary>
        public static string scoringDetailShowType = "0";

        /// <summary>
        /// 读取评分详情展示类型
        /// 0：默认展示规则组
        /// 1：默认展示小题
        /// </summary>
        /// <returns></returns>
        public string GetScoringDetailShowType()
        {
            // Unlike the static getters, this instance method reads the file on every call. It
            // then overwrites the public static field, so other code reading scoringDetailShowType
            // sees the last value loaded.
            scoringDetailShowType = GetAppSettingValue("ScoringDetailShowType");
            scoringDetailShowType = string.IsNullOrEmpty(scoringDetailShowType) ? "0" : scoringDetailShowType;
            return scoringDetailShowType;
        }

      

        /// <summary>
        /// Here 0 means "not loaded". If the configuration sets WordParasMax to 0, TryParse stores
        /// 0 and the file is read again on the next call.
        /// </summary>
        private static int WordParasMax = 0;
        /// <summary>
        /// 获取配置文件中Word最大段落数，为空，默认为1000
        /// </summary>
        /// <returns></returns>
        public static int GetWordParasMax()
        {
            if (WordParasMax == 0)
            {
                string value = GetAppSettingValue("WordParasMax");
                int intValue = 0;
                // Text that does not parse as an int, including a missing key, gives the default
                // of 1000. Any parsable value, even a negative one, is taken as is.
                WordParasMax = int.TryParse(value, out intValue) ? intValue : 1000;
            }

            return WordParasMax;
        }

        /// <summary>
        /// This cache shares the zero-means-unloaded rule of WordParasMax.
        /// </summary>
        private static int WordTableMax = 0;
        /// <summary>
        /// 获取配置文件中Word最大表格数，为空，默认为100
        /// </summary>
        /// <returns></returns>
        public static int GetWordTableMax()
        {
            if (WordTableMax == 0)
            {
                string value = GetAppSettingValue("WordTableMax");
                int intValue = 0;
                // A missing or non-numeric value gives 100.
                WordTableMax = int.TryParse(value, out intValue) ? intValue : 100;
                //小于10切换配置，原子级别需要使用table(0)
                if (WordTableMax < 10)
                {
                    // Any configured value below 10 is raised to 10. For example, 3 becomes 10,
                    // and so does a negative number, so this getter never returns less than 10.
                    WordTableMax = 10;
                }
            }

            return WordTableMax;
        }

        /// <summary>
        /// This cache uses the same zero sentinel as the Word limits.
        /// </summary>
        private static int ExcelRowsMax = 0;
        /// <summary>
        /// 获取配置文件中Excel行数，为空，默认为2000
        /// </summary>
        /// <returns></returns>
        public static int GetExcelRowsMax()
        {
            if (ExcelRowsMax == 0)
            {
                string value = GetAppSettingValue("ExcelRowsMax");
                int intValue = 0;
                // A missing or non-numeric value gives 2000 rows. A parsed value is used without a
                // lower bound.
                ExcelRowsMax = int.TryParse(value, out intValue) ? intValue : 2000;
            }

            return ExcelRowsMax;
        }

        /// <summary>
        /// This is the cached column limit, where 0 means not yet loaded.
        /// </summary>
        private static int ExcelColsMax = 0;
        /// <summary>
        /// 获取配置文件中Excel列数，为空，默认为50
        /// </summary>
        /// <returns></returns>
        public static int GetExcelColsMax()
        {
            if (ExcelColsMax == 0)
            {
                string value = GetAppSettingValue("ExcelColsMax");
                int intValue = 0;
                // A missing or non-numeric value gives 50 columns.
                ExcelColsMax = int.TryParse(value, out intValue) ? intValue : 50;
            }

            return ExcelColsMax;
        }

        /// <summary>
        /// This cache has no default, so an absent key leaves it empty.
        /// </summary>
        private static string PythonInstallPath = string.Empty;
        /// <summary>
        /// Python安装路径
        /// </summary>
        /// <returns></returns>
        public static string GetPythonInstallPath()
        {
            // Because empty is also the sentinel, a missing PythonInstallPath key causes the file
            // to be read on every call, and each of those calls returns the empty string.
            if (string.IsNullOrEmpty(PythonInstallPath))
            {
                PythonInstallPath = GetAppSettingValue("PythonInstallPath");
            }
            return PythonInstallPath;
        }

        /// <summary>
        /// This holds "0" or "1" as read from the configuration. It has no default and stays empty
        /// when the key is absent.
        /// </summary>
        private static string ReadXmlFileEncryptType=string.Empty;
        /// <summary>
        /// 读取Office中XML解析时，如果文件被加密，此时XML不能直接读取到正确的值，0不处理，1需要处理（默认处理），目前属于手动控制，因为没做自动检测
        /// </summary>
        /// <returns></returns>
        public static string GetReadXmlFileEncryptType()
        {
            // This getter loads on first use and then keeps the value. An empty result keeps
            // reloading, the same way GetPythonInstallPath does.
            if (string.IsNullOrEmpty(ReadXmlFileEncryptType))
            {
                ReadXmlFileEncryptType = GetAppSettingValue("ReadXmlFileEncryptType");
            }
            return ReadXmlFileEncryptType;
        }

        /// <summary>
        /// Every setting getter reads through this method, which opens ScoringApp.config from the
        /// folder where assemblies are probed and returns the raw string for a key.
        /// </summary>
        public static string GetAppSettingValue(string key)
        {
            // Empty is the single signal for "not found". Callers test for it to apply their own
            // defaults.
            string value = string.Empty;
            try
            {
                // 获取配置文件路径
                var baseDir = AppDomain.CurrentDomain.RelativeSearchPath ?? AppDomain.CurrentDomain.BaseDirectory;
                // The file name is fixed, and the folder comes from RelativeSearchPath when the
                // domain has one, or otherwise from BaseDirectory. This places the file next to
                // the library rather than next to the host executable's own .config.
                var configFile = Path.Combine(baseDir, "ScoringApp.config");

                // A mapped exe configuration makes it possible to read a file other than the
                // running program's default configuration file.
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
                fileMap.ExeConfigFilename = configFile; // 传入配置文件路径，配置文件与dll libary的地址是同一个

                // 打开配置文件，以读取配置节中的值
                var configuration = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
                // A missing appSettings section or a missing key leaves value empty instead of
                // throwing.
                if (configuration != null && configuration.AppSettings != null && configuration.AppSettings.Settings != null)
                {
                    // The indexer returns null for an unknown key, so the element is checked
                    // before reading Value.
                    if (configuration.AppSettings.Settings[key] != null)
                    {
                        value = configuration.AppSettings.Settings[key].Value;
                    }
                }
            }
            catch
            {
                // Any failure while opening or reading the file, such as a malformed file, is
                // swallowed and treated like a missing key, so callers fall back to their
                // defaults.
                value = string.Empty;
            }

            return value;
        }
    }
}
