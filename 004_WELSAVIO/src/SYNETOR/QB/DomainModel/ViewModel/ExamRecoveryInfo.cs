/*
 * Holds what is needed to resume an exam. Both maps start empty, and each key can appear only
 * once.
 */
using System.Collections.Generic;

namespace SYNETOR.QB.DomainModel.ViewModel
{
    /// <summary>
    /// 恢复中断的考试：Files 是考生目录中的文件名及其已上传文件的地址，Replies 是试题编号及其回答
    /// </summary>
    public class ExamRecoveryInfo
    {
        public Dictionary<string, string> Files { get; set; } = new Dictionary<string, string>();

        public Dictionary<string, string> Replies { get; set; } = new Dictionary<string, string>();
    }
}
