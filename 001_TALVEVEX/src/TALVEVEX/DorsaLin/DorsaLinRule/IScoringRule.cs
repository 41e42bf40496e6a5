using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System;
using System.Collections.Generic;

namespace TALVEVEX.DorsaLin.DorsaLinRule
{
    /// <summary>
    /// A scoring rule may be single or a composite, as IsSingleSr marks; composites hold child
    /// rules added with AddScoringRule and listed by GetSubScoringRule.
    /// </summary>
    public interface IScoringRule
    {
        /// <summary>
        /// 考生与应用软件操作的操作对象
        /// </summary>
        Object KsAnsOperObject { get; set; }

        /// <summary>
        /// 打分详情
        /// </summary>
        string ScoringDetail { get; set; }

        /// <summary>
        /// 打分规则类型，如定位到单元格并判断内容是否正确，定位到单元格并判断样式是否正确，该类型值由具体的题库定义决定
        /// </summary>
        int RuleOperType { get; set; }

        /// <summary>
        /// 评分规则中的评分规则运算符
        /// </summary>
        IScoringRuleOperator SrOperator { get; set; }

        /// <summary>
        /// 标准分析，包含考生原始答案数据内容和样式的标准对象
        /// </summary>
        IStdAnswer StdAnswer { get; set; }

        /// <summary>
        /// 用于解析考生原始答案的参数
        /// </summary>
        IFindParseParam FindParseParam { get; set; }

        /// <summary>
        /// bool值标志评分规则是单一规则还是由多个评分规则组合构成
        /// </summary>
        bool IsSingleSr { get; set; }

        /// <summary>
        /// 评分规则对应单一分点的分值
        /// </summary>
        double FullScoreOfScoringRule { get; set; }





        /// <summary>
        /// 判定参数对应的考生原始答案是否满足评分要点
        /// </summary>
        /// <param name="ksAnswer">考生原始答案</param>
        /// <returns>true满足要点；false不满足要点</returns>
        bool IsMatchRule(IKsAnswer ksAnswer);

        /// <summary>
        /// 获取评分规则细节
        /// </summary>
        /// <returns>细节字符串</returns>
        string GetScoringDetails();

        /// <summary>
        /// 添加组合的评分规则
        /// </summary>
        void AddScoringRule(IScoringRule sr);

        /// <summary>
        /// 获取评分规则列表
        /// </summary>
        List<IScoringRule> GetSubScoringRule();

        /// <summary>
        /// 获取评分要点中评分规则的描述字符串
        /// </summary>
        /// <returns></returns>
        string GetDesc();

        /// <summary>
        /// 获取单一评分规则应得分值
        /// </summary>
        /// <returns>评分规则应得分值</returns>
        double GetFullScore();
    }
}
