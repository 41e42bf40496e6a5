using TALVEVEX.DorsaLin.DorsaLinRule;
using System;

namespace TALVEVEX.DorsaLin.CommonUtils
{
    /// <summary>
    /// 比较操作运算符
    /// </summary>
    public class StringOperatorParams : IScoringRuleOperator
    {
        /// <summary>
        /// 构造函数，进行默认值设置
        /// </summary>
        public StringOperatorParams()
        {
            //1、大小写敏感
            this.CaseSensitive = true;
            //2、忽略全部空格
            this.IgnoreAllBlanks = true;
            // Defaults are case-sensitive, strip all blanks and use the string value type;
            // OperType defaults to 0, which is Equal.
            this.ValueType = ScoringConst.ValueType_String;
        }

        /// <summary>
        ///大小敏感
        /// </summary>
        public Boolean CaseSensitive { set; get; }
        /// <summary>
        /// 忽略全部空格
        /// </summary>
        public Boolean IgnoreAllBlanks { set; get; }

        /// <summary>
        /// 忽略标点符号
        /// </summary>
        public Boolean IgnorePunctuations { set; get; }

        /// <summary>
        /// 忽略标点字符字符串
        /// </summary>
        public String IgnorePuncStrings { set; get; }

        /// <summary>
        /// 忽略标点符号单词字符串
        /// </summary>
        public String IgnorePuncWordStrings { set; get; }

        /// <summary>
        /// 比较值类型,0、string，1、int，2、double ，3、boolean
        /// </summary>
        public int ValueType { set; get; }

        /// <summary>
        /// 运算方式
        /// </summary>
        public int OperType { set; get; }

        /// <summary>
        /// True和1是否相等？0,不进行判断比较，1、进行判断比较
        /// </summary>
        public int IsTrueOrFalseToInt { set; get; }

        /// <summary>
        /// 忽略引号类型：“哈哈”：不去除引号，“哈哈”：去除引号
        /// </summary>
        public bool IgnoreQuotesCase { set; get; }

        /// <summary>
        /// 缩写关键字标识：true为关键字，缩写关键字且不区分大小写，false为非关键字
        /// </summary>
        public bool IsVfpAbbreviatedKeyWord { set; get; }

        /// <summary>
        /// Gives the same operator text that the comparison results use in CompareDetails.
        /// </summary>
        public string GetScoringRuleOperDesc()
        {
            return StringCompareUtils.GetOperDesc(OperType);
        }



    }
}
