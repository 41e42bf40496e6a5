/*
 * Passes the pages' calls to the single running ExamEngine. Start creates or fetches that instance
 * with the calling window. Every other engine call goes through Engine, which throws when no exam
 * is running. GetOriginalResourceList returns its list as JSON text.
 */
using System;
using System.Linq;
using SYNETOR.Infrastructure.Json;
using WELSAVIO.Base.Form;
using WELSAVIO.Business.Exam;

namespace WELSAVIO.Business.Engine
{
    /// <summary>
    /// The exam engine as the pages of a window see it ("TEngine"). Start makes the calling window the
    /// launcher the exam returns to; the other calls go to the running exam.
    /// </summary>
    public partial class ExamEngineWrapper
    {
        private readonly WebForm _webForm;

        public ExamEngineWrapper(WebForm webForm)
        {
            _webForm = webForm;
        }

        /// <summary>
        /// The IsNoInstance check runs first, so a call made with no exam running throws
        /// InvalidOperationException instead of reaching Instance with a null window.
        /// </summary>
        private static ExamEngine Engine =>
            ExamEngine.IsNoInstance() ? throw new InvalidOperationException("No exam is running") : ExamEngine.Instance(null);

        public static bool IsNoInstance() => ExamEngine.IsNoInstance();

        public void Start(string args) => ExamEngine.Instance(_webForm).Start(args);

        public void PreparePaper(string serverResponseData) => Engine.PreparePaper(serverResponseData);

        public void StartChoice() => Engine.StartChoice();

        public void HandleTimeAdded(int timeToAdd) => Engine.HandleTimeAdded(timeToAdd);

        /// <summary>
        /// First throws InvalidOperationException when no item on the paper has this sid; if sids
        /// repeat, only the first match gets the reply.
        /// </summary>
        public void SetReply(string sid, string reply) => Engine.Paper.Items.First(item => item.Sid == sid).Reply = reply;

        public string GetKsDirectory() => Engine.GetKsDirectory();

        public string GetActiveItemPaperResourceDirectory() => Engine.GetActiveItemPaperResourceDirectory();

        public string GetOriginalResourceList() => JsonUtils.Serialize(Engine.GetOriginalResourceList());

        public bool IsCheating() => Engine.IsCheating();

        public string GetSessionId() => Engine.GetSessionId();

        public string GetOverPassword() => Engine.GetOverPassword();

        public string GetDelayPassword() => Engine.GetDelayPassword();
    }
}
