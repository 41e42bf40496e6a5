namespace SYNETOR.QB.FileOperationItem.Mark.CommonUtils
{
    /// <summary>
    /// 阅卷模块中常量
    /// </summary>
    public class MarkInfConst
    {
        /// <summary>
        /// xml文件
        /// </summary>
        public const string XML = ".xml";
        /// <summary>
        /// dll文件
        /// </summary>
        public const string DLL = ".dll";
        /// <summary>
        /// 类名
        /// </summary>
        public const string ClassName = "QuestScore";
        /// <summary>
        /// 方法名
        /// </summary>
        public const string MethodName = "GetFinalScore";

        /// <summary>
        /// ini文件
        /// </summary>
        public const string INI = ".ini";

        #region 题目类型
        /// <summary>
        /// MsOffice
        /// </summary>
        public const string QuestType_MsOffice = "MsOffice";
        /// <summary>
        /// KsOffice
        /// </summary>
        public const string QuestType_KsOffice = "KsOffice";
        /// <summary>
        /// C
        /// </summary>
        public const string QuestType_C = "C";
        /// <summary>
        /// Java
        /// </summary>
        public const string QuestType_Java = "Java";
        /// <summary>
        /// CPlus2
        /// </summary>
        public const string QuestType_CPlus2 = "CPlus2";
        /// <summary>
        /// VB
        /// </summary>
        public const string QuestType_VB = "VB";
        /// <summary>
        /// Access
        /// </summary>
        public const string QuestType_Access = "Access";
        /// <summary>
        /// Web
        /// </summary>
        public const string QuestType_Web = "Web";
        /// <summary>
        /// MySQL
        /// </summary>
        public const string QuestType_MySQL = "MySQL";
        /// <summary>
        /// Vfp
        /// </summary>
        public const string QuestType_Vfp = "Vfp";
        /// <summary>
        /// Photoshop
        /// </summary>
        public const string QuestType_Photoshop = "Photoshop";
        /// <summary>
        /// 评分文件格式版本
        /// </summary>
        public const string ScoringXmlFileVersion = "2.0";

        /// <summary>
        /// MsLevel1
        /// </summary>
        public const string QuestType_MsLevel1 = "MsLevel1";

        /// <summary>
        /// Python
        /// </summary>
        public const string QuestType_Python = "Python";


        #endregion
    }
}
