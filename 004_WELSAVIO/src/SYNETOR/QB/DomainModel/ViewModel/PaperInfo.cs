/*
 * Carries what the server sends after the examinee is authenticated: examinee details, the paper,
 * the end and delay passwords, an upload address, recovery, notice and class ids, and flags for
 * browser use, score viewing and full screen.
 */
using SYNETOR.QB.DomainModel.Entity;

namespace SYNETOR.QB.DomainModel.ViewModel
{
    /// <summary>
    /// 认证通过后服务端给出的考试信息：考生、试卷、时长（分钟）、密码及考试设置
    /// </summary>
    public class PaperInfo
    {
        public string KsTicketNumber { get; set; }
        public string KsName { get; set; }
        public string KsAvatar { get; set; }
        public string EndPassword { get; set; }
        public string DelayPassword { get; set; }
        public string ResourceUploadIp { get; set; }
        public string RecoverySessionId { get; set; }
        public string NoticeId { get; set; }
        public string ClassId { get; set; }
        public string Pid { get; set; }
        public bool IsAllowsUseBrowser { get; set; }
        public bool HaveExamRecord { get; set; }
        public bool IsViewScore { get; set; }
        public bool IsFullScreen { get; set; }
        public Paper Paper { get; set; }
        /// <summary>
        /// Both durations are whole minutes stored as int, so any part of a minute cannot be
        /// expressed.
        /// </summary>
        public int RemainDuration { get; set; }
        public int TotalDuration { get; set; }
    }
}
