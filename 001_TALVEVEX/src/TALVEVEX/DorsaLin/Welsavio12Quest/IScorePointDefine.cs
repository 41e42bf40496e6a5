using TALVEVEX.DorsaLin.DorsaLinRule;
using System;

namespace TALVEVEX.DorsaLin.Welsavio12Quest
{
    /// <summary>
    /// 评分要点的接口定义
    /// </summary>
    public interface IScorePointDefine
    {

        /// <summary>
        /// 获取评分规则
        /// </summary>
        /// <returns>打分规则</returns>
        IScoringRule GetScoringRule();

        /// <summary>
        /// 获取该要点的评分值
        /// </summary>
        /// <returns></returns>
        double GetScore(Object obj, string scoringResourcePath);

        /// <summary>
        /// 获取考生原始答案和标准答案，以及打分过程的详细信息
        /// </summary>
        /// <returns>考生原始答案、标准答案和打分描述</returns>
        string GetScoreDetails();

        /// <summary>
        /// 评分要点名称
        /// </summary>
        string ScorePointName { get; set; }

        /// <summary>
        /// 评分要点类型
        /// </summary>
        string ScorePointType { get; set; }
    }
}
