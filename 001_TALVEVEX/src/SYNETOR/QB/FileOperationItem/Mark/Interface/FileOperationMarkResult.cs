/*
 * Holds what marking returns: the detail XML, the score and a return code. It also holds the file
 * entry used in determine lists and an empty option type.
 */
using System.Collections.Generic;

namespace SYNETOR.QB.FileOperationItem.Mark.Interface
{
    /// <summary>
    /// 评分结果：评分详情XML、得分和返回码
    /// </summary>
    public class FileOperationMarkResult
    {
        public string MarkDetails { get; set; }

        public double Score { get; set; }

        public ReturnCodeEnum RcEnu { get; set; }
    }

    /// <summary>
    /// 评分选项
    /// </summary>
    public class FileOperationMarkOption
    {
    }

    /// <summary>
    /// 评分返回码，0表示未设置
    /// </summary>
    public enum ReturnCodeEnum
    {
        Succeed = 1,
        /// <summary>
        /// Members after Succeed take the next values in order, so CancelMaring is 2 and
        /// ExistsScoringExpFile is 5.
        /// </summary>
        CancelMaring,
        ExistsSomeNotExistsOfScorePointGroupFile,
        ExistsScoringIssueFile,
        ExistsScoringExpFile
    }

    /// <summary>
    /// 评分需要的考生文件
    /// </summary>
    public class DetermineFileEntry
    {
        public string FileName { get; set; }
    }
}
