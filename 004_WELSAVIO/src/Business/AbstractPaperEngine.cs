/*
 * Holds the exam state shared by paper engines, together with the OS-level controls used during an
 * exam. PreLoadQuestions downloads question resources into PaperResource under the program folder.
 * ChangePaperResourceToLocal then points item content at those files, so it must run after
 * preloading the same paper. Reply files are resolved inside the candidate folder a subclass
 * supplies, and the submit checks look for them there. LockScreen takes the form on top of the
 * form stack, and timer ticks go through ProcessTimerUpdated, which hands expiry and reminders to
 * subclass hooks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYNETOR.QB.DomainModel.Entity;
using SYNETOR.QB.DomainModel.ViewModel;
using WELSAVIO.Base.Form;
using WELSAVIO.Base.Util.FS;
using static SYNETOR.QB.DomainModel.Entity.Paper;
using ProcessHelper = SYNETOR.QB.FileOperationItem.Mark.CommonUtils.ProcessHelper;

namespace WELSAVIO.Business
{
    /// <summary>
    /// 试卷引擎：窗口栈、试卷及当前试题、试题资源、交卷前的问题检查、选择题状态、锁屏和计时器
    /// </summary>
    public abstract class AbstractPaperEngine : IPaperEngine, IOsController
    {
        // 交卷前须关闭的程序（按试题类型）
        private static readonly Dictionary<QuestionType, string> OfficeProcesses = new Dictionary<QuestionType, string>
        {
            { QuestionType.Word, "WINWORD" }, { QuestionType.Excel, "EXCEL" }, { QuestionType.PowerPoint, "POWERPNT" }
        };

        // 不允许使用浏览器时，考试期间关闭的浏览器
        private static readonly string[] BrowserProcesses = { "iexplore", "chrome", "firefox", "msedge" };

        // 剩余时间提醒（分钟，由多到少），每个提醒一次
        private readonly List<RemainTimeAlert> _timeAlerts = new List<RemainTimeAlert>
        {
            new RemainTimeAlert { RemainDuration = 5 }, new RemainTimeAlert { RemainDuration = 1 }
        };

        /// <summary>
        /// Every access locks the stack, so it can be used from more than one thread; Peek and Pop
        /// throw InvalidOperationException when it is empty.
        /// </summary>
        private readonly Stack<WebForm> _forms = new Stack<WebForm>();

        /// <summary>
        /// The form LockScreen took, kept apart from the stack so that UnlockScreen restores that
        /// same form even if other forms were pushed since.
        /// </summary>
        private WebForm _lockedForm;

        public ITimer PaperTimer { get; set; }

        public Paper Paper { get; set; }

        public Item ActiveItem { get; set; }

        public bool ClosingBrowser { get; set; }

        public SubmitCause SubmitCause { get; set; }

        public bool IsChoiceQuestionsStarted { get; set; }

        public bool IsChoiceQuestionsSubmit { get; set; }

        public bool IsInChoiceReplyUI { get; set; }

        public abstract string GetKsDirectory();

        public abstract void OnDestroyInstance();

        /// <summary>
        /// Called at most once per reminder threshold; see ProcessTimerUpdated.
        /// </summary>
        public abstract void ShowTimeTip(RemainTimeAlert alert);

        public abstract void RefreshAppBar();

        public abstract string GetTextAnalyzeUrl();

        public abstract string GetVideoAnalyzeUrl();

        public abstract string GetKsAvatar();

        public abstract string GetKsTicketNumber();

        public abstract string GetKsName();

        public abstract ulong GetTotalDurationSeconds();

        public abstract string GetTimerType();

        public abstract ulong GetRemainDurationSeconds();

        /// <summary>
        /// Called from ProcessTimerUpdated once the remaining time reaches zero, in place of any
        /// reminder.
        /// </summary>
        protected abstract void OnTimeInsufficient();

        /// <summary>
        /// Filter for GetProblemsInner: items for which it returns false are not checked at all.
        /// </summary>
        protected abstract bool IsNeedCheckProblem(Item item, bool onlyCheckActiveItemProblem);

        protected abstract bool ShouldShowShowAnswerStatus();

        protected abstract bool ShouldCanReAnswer();

        // 窗口栈：栈顶是当前窗口
        public WebForm ActiveForm()
        {
            lock (_forms) return _forms.Peek();
        }

        public void PushForm(WebForm form)
        {
            lock (_forms) _forms.Push(form);
        }

        public WebForm PopForm()
        {
            lock (_forms) return _forms.Pop();
        }

        public FormAppBar CreateAppBar() => new FormAppBar(this);

        public string GetAppBarButtons()
        {
            // The last button depends on the screen: SubmitChoice while the choice answer screen
            // is shown, else SubmitPaper.
            var buttons = new[]
            {
                AppBarButtonEnum.ShowOrHidAnswerPanel, AppBarButtonEnum.ReplyProgress, AppBarButtonEnum.Help,
                IsInChoiceReplyUI ? AppBarButtonEnum.SubmitChoice : AppBarButtonEnum.SubmitPaper
            };
            // Joining enum values writes their names, e.g.
            // ShowOrHidAnswerPanel,ReplyProgress,Help,SubmitPaper.
            return string.Join(",", buttons);
        }

        public bool IsEnabledTimer() => PaperTimer != null;

        // 试题资源放在程序目录下：原始资源在 Original 中，各题的资源在 Item\试卷编号\试题编号 中
        private static string ResourceRoot => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PaperResource");

        public string GetOriginalResourceDirectory() => Path.Combine(ResourceRoot, "Original");

        public string GetActiveItemPaperResourceDirectory() => ActiveItem == null ? null : GetItemResourceDirectory(ActiveItem);

        private static string GetItemResourceDirectory(Item item) => Path.Combine(ResourceRoot, "Item", item.Owner.Sid, item.Sid);

        private static string GetLocalFile(string url, string directory) =>
            Path.Combine(directory, Path.GetFileName(new Uri(url).LocalPath));

        private static string Download(string url, string localFile)
        {
            // The target folder may not exist yet; FileMode.Create then replaces any earlier file
            // of that name.
            Directory.CreateDirectory(Path.GetDirectoryName(localFile));
            using (var output = new FileStream(localFile, FileMode.Create))
            {
                // A WebException from Sync passes up to the caller, which ends the loop that
                // called Download.
                FileSynchronizer.Sync(url, output);
            }

            return localFile;
        }

        /// <summary>
        /// 下载各题的资源；原始文件下载到原始资源目录并复制到考生目录
        /// </summary>
        public void PreLoadQuestions(Paper paper, string ksDirectory)
        {
            foreach (var item in paper.Items)
            {
                foreach (var url in item.Resources)
                {
                    Download(url, GetLocalFile(url, GetItemResourceDirectory(item)));
                }

                foreach (var url in item.OriginalResources)
                {
                    var original = Download(url, GetLocalFile(url, GetOriginalResourceDirectory()));
                    // The copy overwrites the candidate's file, so preloading again resets it to
                    // the original.
                    File.Copy(original, GetLocalFile(url, ksDirectory), true);
                }
            }
        }

        /// <summary>
        /// 试题内容中的资源地址换成已下载的本地文件地址
        /// </summary>
        public void ChangePaperResourceToLocal()
        {
            foreach (var item in Paper.Items)
            {
                foreach (var url in item.Resources)
                {
                    // Each resource URL is replaced everywhere in the content by the file URI of
                    // its downloaded copy, the same path PreLoadQuestions wrote to; null content
                    // stays null.
                    item.Content = item.Content?.Replace(url, new Uri(GetLocalFile(url, GetItemResourceDirectory(item))).AbsoluteUri);
                }
            }
        }

        /// <summary>
        /// 考生须保存的所有答题文件（考生目录中的路径）
        /// </summary>
        public IEnumerable<string> DetermineReplyFiles()
        {
            var ksDirectory = GetKsDirectory();
            // Evaluation is deferred: the paths are built when the sequence is enumerated, using
            // the folder read at this call.
            return Paper.Items.SelectMany(item => item.ReplyFiles).Select(file => Path.Combine(ksDirectory, file));
        }

        public void RestoreQuestionResource(ExamRecoveryInfo info)
        {
            foreach (var file in info.Files)
            {
                // Each entry maps a path relative to the candidate folder to the URL the file is
                // fetched back from.
                Download(file.Value, Path.Combine(GetKsDirectory(), file.Key));
            }
        }

        public void RestoreQuestionReplies(ExamRecoveryInfo info)
        {
            foreach (var item in Paper.Items.Where(item => info.Replies.ContainsKey(item.Sid)))
            {
                // Only items with a saved reply are set; the others keep their current reply.
                item.Reply = info.Replies[item.Sid];
            }
        }

        /// <summary>
        /// 妨碍交卷的问题：答题文件不存在；试题所用的程序仍未关闭（每个程序只报一次）
        /// </summary>
        public List<Problem> GetProblemsInner(bool onlyCheckActiveItemProblem)
        {
            var problems = new List<Problem>();
            // With no active item the list holds a single null, which the filter drops, so no
            // problems are returned.
            var items = onlyCheckActiveItemProblem ? new List<Item> { ActiveItem } : Paper.Items;
            foreach (var item in items.Where(item => item != null && IsNeedCheckProblem(item, onlyCheckActiveItemProblem)))
            {
                problems.AddRange(item.ReplyFiles.Where(file => !File.Exists(Path.Combine(GetKsDirectory(), file)))
                    .Select(file => new Problem { Type = ProblemType.FileNotExists }));

                // Item types outside OfficeProcesses, such as Choice, get no process check.
                if (OfficeProcesses.TryGetValue(item.Type, out var process) && Process.GetProcessesByName(process).Length > 0
                    && problems.All(problem => problem.ProcessName != process))
                {
                    problems.Add(new Problem { Type = ProblemType.ProcessNotClose, ProcessName = process });
                }
            }

            return problems;
        }

        /// <summary>
        /// An empty or null reply counts as unanswered; a paper without items counts as fully
        /// answered.
        /// </summary>
        public bool IsAllQuestionReplied() => Paper.Items.All(item => !string.IsNullOrEmpty(item.Reply));

        /// <summary>
        /// A paper without choice questions counts as completed.
        /// </summary>
        public bool ChoiceQuestionIsCompleted() =>
            Paper.Items.Where(item => item.Type == QuestionType.Choice).All(item => !string.IsNullOrEmpty(item.Reply));

        /// <summary>
        /// 转到该类试题的第一题
        /// </summary>
        public void ActivePartByType(QuestionType type)
        {
            // If no item has that type, the active item stays as it was.
            ActiveItem = Paper.Items.FirstOrDefault(item => item.Type == type) ?? ActiveItem;
        }

        /// <summary>
        /// 锁屏：当前窗口全屏并置顶，直到解锁
        /// </summary>
        public void LockScreen()
        {
            // The form is recorded before the switch to its thread, so an UnlockScreen called
            // right after still finds it.
            var form = _lockedForm = ActiveForm();
            RunOn(form, () =>
            {
                form.TopMost = true;
                form.EnterFullScreen();
            });
        }

        public void UnlockScreen()
        {
            var form = _lockedForm;
            // The field is cleared first, so a second unlock, or DestroyOsController after one,
            // does nothing; a disposed form is skipped.
            _lockedForm = null;
            if (form == null || form.IsDisposed) return;
            RunOn(form, () =>
            {
                form.TopMost = false;
                form.ExitFullScreen();
            });
        }

        public void DestroyOsController() => UnlockScreen();

        /// <summary>
        /// 进入考试时关闭已打开的 Office 程序，以免考生文件被占用
        /// </summary>
        public void InitEnvironment() => ProcessHelper.KillProcesses(OfficeProcesses.Values);

        public void CloseBrowsers()
        {
            if (ClosingBrowser)
            {
                ProcessHelper.KillProcesses(BrowserProcesses);
            }
        }

        /// <summary>
        /// 计时器每次更新时调用：时间用完时交卷，剩余时间到提醒点时提醒
        /// </summary>
        protected virtual void ProcessTimerUpdated()
        {
            var remain = PaperTimer.GetRemainDuration();
            if (remain == 0)
            {
                OnTimeInsufficient();
                return;
            }

            // Remaining time is compared in milliseconds. The alerts are ordered 5 then 1, and
            // LastOrDefault takes the smallest threshold already reached: at 240000 ms only 5
            // matches; at 30000 ms both match and 1 is taken.
            var alert = _timeAlerts.LastOrDefault(a => remain <= (ulong) a.RemainDuration * 60 * 1000);
            if (alert != null)
            {
                // Removing that threshold and every larger one shows each reminder once. A first
                // tick already under one minute removes both alerts and shows only the one-minute
                // tip.
                _timeAlerts.RemoveAll(a => a.RemainDuration >= alert.RemainDuration);
                ShowTimeTip(alert);
            }
        }

        private static void RunOn(Control control, Action action)
        {
            // On the form's own thread the action runs at once; from another thread, Invoke runs
            // it on the form's thread and waits for it to finish.
            if (control.InvokeRequired) control.Invoke(action);
            else action();
        }
    }
}
