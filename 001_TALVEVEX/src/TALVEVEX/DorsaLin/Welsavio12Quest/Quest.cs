/*
 * Declares the base of a question. Subclasses supply the file lists for answer-state and scoring
 * checks and do the marking. The base keeps the question code, the score point groups (one per
 * examinee file), and the detail text and score total in protected fields for subclasses to fill.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SYNETOR.QB.FileOperationItem.Mark.Interface;
using SYNETOR.QB.FileOperationItem.Mark.Interface.AnswerState;
using TALVEVEX.DorsaLin.Log;

namespace TALVEVEX.DorsaLin.Welsavio12Quest
{
    /// <summary>
    /// 题目：由评分要点组构成，每组对应一个考生文件
    /// </summary>
    public abstract class Quest
    {
        /// <summary>
        /// One logger per instance, all under the name Quest.
        /// </summary>
        private readonly ILogger questLog = LoggerClient.GetLogger("Quest");

        /// <summary>
        /// 评分详情（XML）
        /// </summary>
        protected string m_strMarkScoreDetails;

        /// <summary>
        /// 得分合计
        /// </summary>
        protected double m_dMarkScoreSum;

        public string QuestCode { get; set; }

        public List<ScorePointGroup> SpGroupLst { get; set; } = new List<ScorePointGroup>();

        public abstract WELSAVIO12MKAnswerStateDetermine GetAnswerStateDetermine(string ksPath, string questResourcePath, string fileName);

        public abstract WELSAVIO12MKAnswerScoringDetermine GetAnswerScoringDetermine(string ksPath, string questResourcePath, string fileName);

        public abstract FileOperationMarkResult Mark(string ksPath, string questResourcePath, FileOperationMarkOption option, IProgress<string> progress, CancellationTokenSource cts);

        public abstract List<DetermineFileEntry> GetMarkDetermineFiles();

        /// <summary>
        /// 作答需要的考生文件
        /// </summary>
        protected List<DetermineFileEntry> GetReplyStateDetermineFiles()
        {
            // Calls the subclass with all three arguments null, so GetAnswerStateDetermine must
            // build its list without paths or a file name.
            return GetAnswerStateDetermine(null, null, null).FileEntries;
        }

        protected void LogProgressWrite(IProgress<string> progress, string msg)
        {
            // Progress is optional; the message is logged at Info level whether or not it is
            // reported.
            if (progress != null)
            {
                progress.Report(msg);
            }
            questLog.Info(msg);
        }
    }

    /// <summary>
    /// 评分要点组：一个考生文件及其评分要点
    /// </summary>
    public class ScorePointGroup
    {
        public string FileName { get; set; }

        /// <summary>
        /// 文件类型（1-6，见ECredentialFileType）
        /// </summary>
        public int QuestType { get; set; }

        /// <summary>
        /// 解析方式：1 Com，2 XML
        /// </summary>
        public int ParseType { get; set; }

        public string PassWord { get; set; }

        public List<IScorePointDefine> ScorePointDefineLst { get; set; } = new List<IScorePointDefine>();
    }
}
