/*
 * Runs a simulated exam as a stack of web forms. The launcher is hidden and a login page is shown.
 * After authentication, PreparePaper loads the server's paper info on a loading form, resets the
 * candidate directories, preloads questions, restores any earlier record and starts a session
 * through browser script. Closing the login page either returns to the launcher or opens the main
 * page with a bottom app bar and a countdown timer. A manual or time-forced submit saves progress
 * by script, then shows an optional score overview and the exit page. PushForm, PopForm and
 * ActiveForm decide which window each callback acts on.
 */
using Aliyun.OSS;
using SYNETOR.Infrastructure;
using SYNETOR.Infrastructure.IO;
using SYNETOR.Infrastructure.Json;
using SYNETOR.Infrastructure.SupportFunction;
using SYNETOR.QB.FileOperationItem.Mark.CommonUtils;
using SYNETOR.QB.DomainModel;
using SYNETOR.QB.DomainModel.BLL;
using SYNETOR.QB.DomainModel.Entity;
using SYNETOR.QB.DomainModel.ViewModel;
using WELSAVIO.Base.Form;
using WELSAVIO.Base.JSB;
using WELSAVIO.Base.Util;
using WELSAVIO.Base.Util.FS;
using WELSAVIO.Business.Entity;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static SYNETOR.QB.DomainModel.Entity.Paper;

namespace WELSAVIO.Business.Exam
{
    public class ExamEngine : AbstractPaperEngine
    {
        /// <summary>
        /// Close cause that StartInternal compares with the login page's CloseCase. When they
        /// match, the engine goes back to the launcher instead of opening the main page.
        /// </summary>
        public const string DirectExitCloseCause = "ExitSimulationExam";

        /// <summary>
        /// Cached engine returned by Instance. OnDestroyInstance sets it to null, so the next
        /// Instance call builds a fresh engine.
        /// </summary>
        private static ExamEngine _instance;

        /// <summary>
        /// Window that started the exam. It is pushed first onto the form stack, hidden during the
        /// exam and shown again on exit.
        /// </summary>
        private WebForm _launcher;

        /// <summary>
        /// Watches the candidate directory for the reply files gathered in TraceFiles. IsCheating
        /// reads its event nodes and OnExit disposes it.
        /// </summary>
        private Base.Util.FilesObserver KsFileObserver;

        /// <summary>
        /// Set only in PreparePaper. GetKsDirectory, CreateTimer, StartSession and several getters
        /// dereference it without a check, so they need PreparePaper to have run first.
        /// </summary>
        private PaperInfo PaperInfo { get; set; }

        /// <summary>
        /// Holds the id from StartSession: either the recovered session id or the userPaperId
        /// returned by startExamSession.
        /// </summary>
        protected string Session { get; set; }

        protected FormAppBar AppBar { get; set; }

        /// <summary>
        /// PreparePaper fills EndPassword, DelayPassword and ResourceUploadIp only while they are
        /// blank. StartSession then overwrites all three from the session data.
        /// </summary>
        private string EndPassword { get; set; }

        private string DelayPassword { get; set; }

        /// <summary>
        /// Set by HandleTimeAdded. When the exit page closes with this flag set, the form beneath
        /// it is shown again instead of being closed.
        /// </summary>
        private bool IsAddedTime { get; set; }

        protected string StartArgs { get; set; }

        protected string ResourceUploadIp { get; set; }

        public string GetStartArgs() => StartArgs;

        /// <summary>
        /// A null launcher throws at once, because StartInternal pushes, hides and later shows it.
        /// </summary>
        protected ExamEngine(WebForm launcher)
        {
            _launcher = launcher ?? throw new Exception();
        }

        /// <summary>
        /// Combines KsFileDirectory with the candidate ticket number and creates the folder if it
        /// is missing. This uses PaperInfo, so calling it before PreparePaper throws.
        /// </summary>
        public override string GetKsDirectory()
        {
            var workingDirectory = Path.Combine(FileSynchronizer.KsFileDirectory, PaperInfo.KsTicketNumber);

            if (!Directory.Exists(workingDirectory))
            {
                Directory.CreateDirectory(workingDirectory);
            }

            return workingDirectory;

        }

        /// <summary>
        /// Invoke is synchronous, so a caller on another thread blocks until StartInternal has
        /// created and shown the login page on the launcher's UI thread.
        /// </summary>
        public void Start(string args)
        {
            if (_launcher.InvokeRequired)
            {
                _launcher.Invoke(new Action(() =>
                {
                    StartInternal(args);
                }));
            }
            else
            {
                StartInternal(args);
            }
        }

        /// <summary>
        /// After this method the stack is launcher, then login page. The launcher goes in first so
        /// that EnterMainPage's close handler can pop it back out later.
        /// </summary>
        protected virtual void StartInternal(string argsVal)
        {
            StartArgs = argsVal;
            PushForm(_launcher);
            _launcher.Hide();


            var samplePageUrl = GetEntryPageURL();
            var form = WebForm.CreateLocalFileBaseApplicationPath(entryPageUrl: samplePageUrl);
            PushForm(form);
            form.FormClosed += (sender, args) =>
            {
                // Popping the login page makes the hidden launcher the active form again. Both
                // branches below act on that.
                PopForm();

                if (form.CloseCase == DirectExitCloseCause)
                {
                    OnExit();
                    
                    _launcher.BlockPositionOutWorkArea = true;
                    _launcher.Show();
                    _launcher.Activate();
                    // Runs last because it clears _launcher and _instance, and the lines above
                    // still use the launcher.
                    OnDestroyInstance();
                }
                else
                {
                    // BeginInvoke defers EnterMainPage until this close handler has returned,
                    // instead of opening the main page from inside it.
                    ActiveForm().BeginInvoke(new Action(EnterMainPage));
                }
            };

            form.Shown += (sender, args) =>
            {
                OnEnter();
            };

            form.WindowState = FormWindowState.Maximized;
            form.ShowInTaskbar = false;
            form.Show();
        }

        protected virtual string GetEntryPageURL() => Pages.Instance.SimulationLogin();

        public virtual void OnEnter()
        {

        }

        /// <summary>
        /// Releases the screen lock and stops file watching. The observer is null-checked because
        /// it exists only once the main page has been shown.
        /// </summary>
        public virtual void OnExit()
        {
            UnlockScreen();
            KsFileObserver?.Dispose();
        }


        /// <summary>
        /// When an instance is already cached, the launcher argument is ignored and the existing
        /// engine is returned.
        /// </summary>
        public static ExamEngine Instance(WebForm launcher)
        {
            if (_instance != null)
            {
                return _instance;
            }
            return _instance = new ExamEngine(launcher);
        }

        public static bool IsNoInstance()
        {
            return _instance == null;
        }



        /// <summary>
        /// Empties the original-resource directory and the candidate directory. A failure is only
        /// written to the console, so preparation goes on with whatever files are left.
        /// </summary>
        protected virtual void InitializeKsDirectory(string ksDirectory)
        {
            try
            {
                FileUtils.EnsureDirectoryEmpty(GetOriginalResourceDirectory());
                FileUtils.EnsureDirectoryEmpty(ksDirectory);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// 认证通过之后调用
        /// </summary>
        /// <param name="serverResponseData"></param>
        public void PreparePaper(string serverResponseData)
        {
            // The work is queued on the active form's thread. LoadingForm gets the loading step, a
            // failure callback that shows the exception message, and a success callback that
            // closes the active form. Closing the login page fires StartInternal's close handler,
            // which then opens the main page.
            ActiveForm().BeginInvoke(new Action(() =>
            {
                Action<Exception> failureAction = e =>
                {
                    MessageBox.Show(e.Message);
                };

                LoadingForm.Initialize(new LoadingForm.LoadingAction((form, index) =>
                {
                    PaperInfo paperInfo = JsonUtils.Deserialize<PaperInfo>(serverResponseData);
                    PaperInfo = paperInfo;
                    ClosingBrowser = !paperInfo.IsAllowsUseBrowser;

                    Paper paper = paperInfo.Paper;
                    Paper = paper;

                    // A password or upload address that is already set is kept, and only blank
                    // ones are taken from the response. StartSession below overwrites them anyway.
                    if (string.IsNullOrWhiteSpace(EndPassword))
                    {
                        if (!string.IsNullOrWhiteSpace(paperInfo.EndPassword))
                        {
                            EndPassword = paperInfo.EndPassword;
                        }
                    }

                    if (string.IsNullOrWhiteSpace(DelayPassword))
                    {
                        if (!string.IsNullOrWhiteSpace(paperInfo.DelayPassword))
                        {
                            DelayPassword = paperInfo.DelayPassword;
                        }
                    }

                    if (string.IsNullOrWhiteSpace(ResourceUploadIp))
                    {
                        if (!string.IsNullOrWhiteSpace(paperInfo.ResourceUploadIp))
                        {
                            ResourceUploadIp = paperInfo.ResourceUploadIp;
                        }
                    }

                    PaperUtil.BindPaperSubItemOwner(paper);

                    // Same path that GetKsDirectory builds, taken from the local paperInfo. The
                    // directory is then emptied before preloading.
                    var workingDirectory = Path.Combine(FileSynchronizer.KsFileDirectory, paperInfo.KsTicketNumber);
                    InitializeKsDirectory(workingDirectory);

                    // 预加载
                    PreLoadQuestions(paper, workingDirectory);

                    // 将试题中（图片、音频、视频）等资源转换为本地磁盘可访问地址
                    ChangePaperResourceToLocal();


                    // 如果存在考试记录，需要恢复
                    if (paperInfo.HaveExamRecord)
                    {
                        // Recovery runs after resources have been made local and before
                        // StartSession, so restored resources and replies come before the session
                        // id is read.
                        HandleExistsExam();
                    }

                    // The session starts last. When HaveExamRecord is true, StartSession returns
                    // RecoverySessionId instead of asking the page for a new session.
                    Session = StartSession();

                    // 显式的延时，减少界面跳转过快
                    form.WaitIfNeed(500);

                    return paperInfo;
                }),
                failureAction,
                (object paper) =>
                {
                    ActiveForm().Close();
                },
                ActiveForm());
            }));
        }

        /// <summary>
        /// Full paths go into a set, so duplicate or differently written paths from
        /// DetermineReplyFiles are counted once. Each call replaces the observer.
        /// </summary>
        private void TraceFiles()
        {
            var files = new HashSet<string>();

            foreach (var file in DetermineReplyFiles())
            {
                string fullPath = Path.GetFullPath(file);
                files.Add(fullPath);
            }

            KsFileObserver = new Base.Util.FilesObserver(GetKsDirectory(), files);
        }

        /// <summary>
        /// Blocks on the script result with Wait and parses it in layers: the isSuccess flag, then
        /// data, then its inner data, which is the ExamRecoveryInfo. If isSuccess is false or not a
        /// bool, nothing is restored. A missing key throws from the dictionary indexer.
        /// </summary>
        private void HandleExistsExam()
        {
            var response = ActiveForm().GetBrowser().EvaluateScriptAsync("getLastExamState()");
            response.Wait();
            var response1 = JsonUtils.Deserialize<Dictionary<string, object>>(response.Result.Result.ToString());
            if (response1["isSuccess"] is bool && (bool)response1["isSuccess"])
            {
                var data = JsonUtils.Deserialize<Dictionary<string, object>>(response1["data"].ToString());

                var examRecoveryInfo = JsonUtils.Deserialize<ExamRecoveryInfo>(data["data"].ToString());

                // A. 恢复资源
                RestoreQuestionResource(examRecoveryInfo);

                // B. 恢复已经回答的信息
                RestoreQuestionReplies(examRecoveryInfo);
            }
        }

        /// <summary>
        /// 创建并绑定底部AppBar
        /// </summary>
        protected virtual void CreateAndBindAppBar()
        {
            // CreateAppBar may return null. Then no handlers are attached, and later AppBar?.
            // calls do nothing.
            AppBar = CreateAppBar();

            if (AppBar != null)
            {
                AppBar.Show();
                AppBar.AppBarProgressClicked += OnProgressClicked;
                AppBar.AppBarSubmitClicked += OnSubmitClicked;
                AppBar.AppBarReplyWindowClicked += OnReplyWindowClicked;
                AppBar.FinishChoiceQuestionClicked += OnFinishChoiceQuestionClicked;
                AppBar.AppBarHelpClicked += OnHelpClicked;
            }
        }

        protected virtual void OnHelpClicked()
        {
            // Reads the helpUrl key from the software config JSON and passes it as the url
            // parameter of the wrapper page. A missing key throws KeyNotFoundException.
            var url = JsonUtils.Deserialize<Dictionary<string, object>>(UserMgr.Instance.GetSoftwareConfig())["helpUrl"];
            var p = new Dictionary<string, object>() { { "url", url } };
            WebForm loadingForm = WebForm.CreateLocalFileBaseApplicationPath(title: "帮助", entryPageUrl: Pages.Instance.NativeWindowWrapper(), param: p,
                zipFileName:null);
            loadingForm.GetBrowser().LifeSpanHandler = new NativeWindowWrapper(loadingForm);
            loadingForm.ShowDialog(ActiveForm());
        }

        /// <summary>
        /// 进入考试主页面
        /// </summary>
        protected virtual void EnterMainPage()
        {
            CreateAndBindAppBar();
            var webForm = WebForm.CreateLocalFileBaseApplicationPath(entryPageUrl: GetMainPageURL());
            webForm.PreventClose = true;
            PushForm(webForm);
            // The countdown starts in Shown, after OnEnterMain has set up the environment and file
            // tracing, so time is counted only once the page is visible.
            webForm.Shown += (sender, args) =>
            {
                OnEnterMain();
                // 添加一个本地计时器
                CreateTimer();
            };

            webForm.FormClosed += (sender, args) =>
            {
                // destroy bar
                DestroyAppBar();

                // The first PopForm removes the main page and the second returns the launcher
                // pushed in StartInternal. This relies on the exit and score pages having popped
                // themselves before the main page closes.
                PopForm();

                WebForm loader = PopForm();
                loader.Show();
                loader.Activate();
                OnExitMain();
                OnDestroyInstance();
            };

            webForm.Show();
        }

        protected virtual string GetMainPageURL() => Pages.Instance.SimulationMain();

        protected virtual void OnExitMain()
        {
        }

        /// <summary>
        /// 进入考试主页面后的回调
        /// </summary>
        protected virtual void OnEnterMain()
        {
            InitEnvironment();
            TraceFiles();
        }

        /// <summary>
        /// RemainDuration is in minutes and is turned into milliseconds. For example, 90 minutes
        /// gives 90*60*1000 = 5,400,000 ms on a down-counting timer. The Elapsed handler is
        /// attached after the timer starts.
        /// </summary>
        private void CreateTimer()
        {
            var timerValue = (ulong)PaperInfo.RemainDuration * 60 * 1000ul;
            PaperTimer = new LocalTimer(timerValue, TimerType.Down);
            PaperTimer?.StartTimer();
            PaperTimer.Elapsed += new Elapsed(OnRemainDurationUpdated);
        }

        /// <summary>
        /// Forced submit for running out of time. The timer is paused and the cause is marked as
        /// programmatic. Any process still open is killed without asking, and the submit skips the
        /// confirmation dialogs in OnSubmitClicked.
        /// </summary>
        protected override void OnTimeInsufficient()
        {
            PaperTimer.PauseTimer();
            SubmitCause = SubmitCause.Programatically;
            var problemList = GetProblemsInner(false);

            foreach (var problem in problemList)
            {
                if (problem.Type == ProblemType.ProcessNotClose)
                {
                    // 强制关闭该进程
                    ProcessHelper.KillProcess(problem.ProcessName);
                }
            }

            SubmitThreadSafe();
        }

        /// <summary>
        /// 销毁底部AppBar
        /// </summary>
        private void DestroyAppBar()
        {
            // Runs on the app bar's own thread through Invoke, clearing the bar before closing it.
            // A null bar skips this.
            AppBar?.Invoke(new Action(() =>
            {
                AppBar.ClearBar();
                AppBar.Close();
            }));
        }

        // 更新计时器耗时的回调
        private void OnRemainDurationUpdated(ITimer timer)
        {
            AppBar?.RefreshTimer();
            ProcessTimerUpdated();
        }

        /// <summary>
        /// Clearing _instance lets the next Instance call build a new engine. The timer is stopped
        /// and its handler removed, so a discarded engine gets no more ticks.
        /// </summary>
        public override void OnDestroyInstance()
        {
            _launcher = null;
            _instance = null;
            PaperTimer?.StopTimer();
            if (PaperTimer != null)
            {
                PaperTimer.Elapsed -= OnRemainDurationUpdated;
            }
            DestroyOsController();
        }

        /// <summary>
        /// Passes the alert's remaining duration into the page's showTimeTip script and brings the
        /// active window to the foreground.
        /// </summary>
        public override void ShowTimeTip(RemainTimeAlert alert)
        {
            WebForm webForm = ActiveForm();
            webForm.GetBrowser().EvaluateScriptAsync($"showTimeTip({alert.RemainDuration})");
            APIClassUser32.SetForegroundWindow(webForm.Handle);
        }

        /// <summary>
        /// Every item is checked for problems, whatever onlyCheckActiveItemProblem says.
        /// </summary>
        protected override bool IsNeedCheckProblem(Item item, bool onlyCheckActiveItemProblem)
        {
            return true;
        }

        /// <summary>
        /// 底部“提交”的回调
        /// </summary>
        private void OnSubmitClicked()
        {
            if (!IsAllQuestionReplied())
            {
                switch (ShowQuestionFinishTipWindow())
                {
                    case DialogResult.OK:
                        // Yes and OK both continue. Any other result, such as closing the dialog,
                        // returns without submitting.
                        case DialogResult.Yes:
                        // 继续交卷
                        break;
                    default:
                        return;
                }
            }

            // 文件不存在问题        
            List<Problem> problems = GetProblemsInner(false);
            var files = new List<Problem>();
            var processes = new List<Problem>();
            foreach (var problem in problems)
            {
                switch (problem.Type)
                {
                    case ProblemType.FileNotExists:
                        files.Add(problem);
                        break;
                    case ProblemType.ProcessNotClose:
                        processes.Add(problem);
                        break;
                }
            }
            if (files.Count > 0)
            {
                WebForm tipWebForm = WebForm.CreateLocalFileBaseApplicationPath(Pages.Instance.SimulationAnswerFileNotExistsTip());
                var tipResult = tipWebForm.ShowDialog(ActiveForm());

                // Only Yes or OK lets the submit go ahead despite missing reply files.
                if (tipResult != DialogResult.Yes && tipResult != DialogResult.OK)
                {
                    return;
                }
            }


            // 程序检测提示
            if (processes.Count > 0)
            {
                WebForm tipWebForm = WebForm.CreateLocalFileBaseApplicationPath(Pages.Instance.SimulationAppNotCloseTip());
                var tipResult = tipWebForm.ShowDialog(ActiveForm());

                if (tipResult != DialogResult.Yes && tipResult != DialogResult.OK)
                {
                    return;
                }
            }

            SubmitCause = SubmitCause.Manually;
            SubmitThreadSafe();
        }

        /// <summary>
        /// Submit creates forms and runs a loading form on the active form, so a call from another
        /// thread is marshalled onto that form's thread. Invoke blocks the caller until Submit
        /// returns.
        /// </summary>
        protected virtual void SubmitThreadSafe()
        {
            WebForm activeForm = ActiveForm();
            if (activeForm.InvokeRequired)
            {
                activeForm.Invoke(new Action(Submit));
            }
            else
            {
                Submit();
            }
        }

        /// <summary>
        /// The timer is paused while progress is saved. On failure the timer resumes and the exam
        /// stays open with an error message. On success the main page and bar are hidden. The score
        /// overview follows only for a manual submit when IsViewScore is true; otherwise the exit
        /// page opens.
        /// </summary>
        protected virtual void Submit() {
            PaperTimer.PauseTimer();
            WebForm activeForm = ActiveForm();
            LoadingForm.Initialize(new LoadingForm.LoadingAction((form, index) =>
            {
                form.MessageInfo = "正在提交，请稍等...";
                FinishPaperRecord();
                form.WaitIfNeed(500);
                return null;
            }), error =>
            {
                PaperTimer.ResumeTimer();
                MessageBox.Show(error.Message);
            }, data =>
            {
                activeForm.Hide();
                AppBar?.Hide();

                if (SubmitCause == SubmitCause.Manually && PaperInfo.IsViewScore)
                {
                    EnterScoringDetailPage();
                }
                else
                {
                    EnterExitPage();
                }
            },
            activeForm);
        }

        /// <summary>
        /// The exit page is pushed above the hidden main page. On close it pops itself. With
        /// IsAddedTime set, the flag is cleared and the main page is shown again. Otherwise
        /// Close(true) on the main page fires EnterMainPage's close handler, which returns to the
        /// launcher.
        /// </summary>
        protected virtual void EnterExitPage()
        {
            WebForm webForm = WebForm.CreateLocalFileBaseApplicationPath(title: "退出考试",
                entryPageUrl: GetExitPageURL());
            webForm.FormClosed += (sender, args) =>
            {
                PopForm();
                if (IsAddedTime)
                {
                    IsAddedTime = false;
                    ActiveForm().Show();
                }
                else
                {
                    ActiveForm().Close(true);
                }
            };

            PushForm(webForm);

            webForm.WindowState = FormWindowState.Maximized;
            webForm.Show();
        }

        protected virtual string GetExitPageURL() => Pages.Instance.SimulationExit();

        /// <summary>
        /// The score overview sits above the main page. Closing it pops it and opens the exit page,
        /// so the score view always leads to exit.
        /// </summary>
        private void EnterScoringDetailPage()
        {
            WebForm scoringSumWebForm = WebForm.CreateLocalFileBaseApplicationPath("评分总览", Pages.Instance.SimulationScoringSum());
            scoringSumWebForm.FormClosed += (sender, args) =>
            {
                PopForm();

                EnterExitPage();
            };

            PushForm(scoringSumWebForm);
            scoringSumWebForm.Show();

        }

        protected override bool ShouldShowShowAnswerStatus() => false;

        /// <summary>
        /// 弹出确认提示框
        /// </summary>
        private DialogResult ShowQuestionFinishTipWindow()
        {
            WebForm loadingForm = WebForm.CreateLocalFileBaseApplicationPath(Pages.Instance.SimulationFinish());
            loadingForm.MinimumSize = new System.Drawing.Size(850, 480);
            loadingForm.ShowDialog(ActiveForm());
            return loadingForm.DialogResult;
        }

        /// <summary>
        /// 底部“试题回答”的回调
        /// </summary>
        private void OnReplyWindowClicked()
        {
            // Restores the main page if it is minimized, then redraws, shows and activates it.
            var webForm = ActiveForm();
            if (webForm.WindowState == FormWindowState.Minimized)
            {
                webForm.WindowState = FormWindowState.Normal;
            }

            webForm.Redraw();
            webForm.Show();
            webForm.Activate();
        }

        /// <summary>
        /// 点击“结束选择题作答”
        /// </summary>
        private void OnFinishChoiceQuestionClicked()
        {
            // A completed choice section is finished without asking. Otherwise the confirmation
            // must return Yes or OK.
            if (ChoiceQuestionIsCompleted())
            {
                FinishChoiceQuestion();
            }
            else
            {
                var result = ShowChoiceQuestionFinishTipWindow();

                if (result == DialogResult.Yes || result == DialogResult.OK)
                {
                    FinishChoiceQuestion();
                }
            }
        }

        protected virtual DialogResult ShowChoiceQuestionFinishTipWindow()
        {
            WebForm confirmForm = WebForm.CreateLocalFileBaseApplicationPath(Pages.Instance.SimulationChoiceFinish());
            confirmForm.ShowDialog(ActiveForm());
            return confirmForm.DialogResult;
        }

        /// <summary>
        /// Saves choice replies with the timer paused. IsChoiceQuestionsSubmit records whether the
        /// save succeeded, and the timer resumes either way. On success the active form is closed
        /// on its own thread.
        /// </summary>
        protected virtual void FinishChoiceQuestion()
        {
            PaperTimer?.PauseTimer();
            LoadingForm.Initialize(new LoadingForm.LoadingAction((form, index) =>
            {
                form.MessageInfo = "正在提交，请稍等...";
                SaveChoiceReplyRecord();
                form.WaitIfNeed(500);
                return null;
            }), error =>
            {
                PaperTimer?.ResumeTimer();
                IsChoiceQuestionsSubmit = false;
                MessageBox.Show(error.Message);
            }, data =>
            {
                PaperTimer?.ResumeTimer();
                IsChoiceQuestionsSubmit = true;
                WebForm activeWebForm = ActiveForm();
                activeWebForm.Invoke(new Action(() =>
                {
                    activeWebForm.Close();
                }));
            },
            ActiveForm());
        }


        // 保存用户选择记录
        public virtual void SaveChoiceReplyRecord()
        {
            // Passing false saves progress without finishing the paper; FinishPaperRecord passes
            // true. ThrowIfFailure turns a failed response into an exception, which the loading
            // form routes to its error callback.
            ActiveForm().ExecuteJavascript($"savePaperProgressSync(false)").ToResponse<object>()
                .ThrowIfFailure();
        }

        protected virtual void FinishPaperRecord()
        {
            ActiveForm().ExecuteJavascript($"savePaperProgressSync(true)").ToResponse<object>().ThrowIfFailure();
        }


        /// <summary>
        /// 底部“答题进度”的回调
        /// </summary>
        private void OnProgressClicked()
        {
            WebForm progressForm = WebForm.CreateLocalFileBaseApplicationPath(Pages.Instance.SimulationProgress());
            progressForm.MinimumSize = new System.Drawing.Size(850, 480);
            progressForm.ShowDialog(ActiveForm());
        }

        public void StartChoice()
        {
            // Marked as started before the window opens, because entering choice mode counts as
            // starting to answer.
            IsChoiceQuestionsStarted = true;
            // 选择题模式的开始就认为是开始作答
            ActiveForm().BeginInvoke(new Action(() =>
            {
                ActivePartByType(QuestionType.Choice);
                // The choice window is pushed above the hidden main page. Shown sets
                // IsInChoiceReplyUI and may lock the screen. FormClosed clears the flag, refreshes
                // the bar, pops the window, unlocks and shows the main page again.
                var choiceUIWindow = WebForm.CreateLocalFileBaseApplicationPath(entryPageUrl: Pages.Instance.SimulationChoice());
                ActiveForm().Hide();
                PushForm(choiceUIWindow);

                choiceUIWindow.FormClosed += (sender, args) =>
                {
                    IsInChoiceReplyUI = false;
                    RefreshAppBar();
                    AppBar.UpdateBar();
                    PopForm();
                    OnExitChoice();
                    WebForm activeForm = ActiveForm();
                    activeForm.Invoke(new Action(() =>
                    {
                        activeForm.Show();
                        activeForm.BringToFront();
                    }));
                };
                choiceUIWindow.Shown += (sender, args) =>
                {
                    IsInChoiceReplyUI = true;
                    AppBar.RefreshData();
                    OnEnterChoice();
                };
                choiceUIWindow.Show();

            }));
        }

        private void OnEnterChoice()
        {
            // Locks only when the paper asks for full screen. OnExitChoice checks the same
            // condition, so locking and unlocking stay paired.
            if (PaperInfo != null && PaperInfo.IsFullScreen)
            {
                LockScreen();
            }
        }

        private void OnExitChoice()
        {
            if (PaperInfo != null && PaperInfo.IsFullScreen)
            {
                UnlockScreen();
            }
        }

        /// <summary>
        /// For a recovered exam, the passwords, upload address and session id come straight from
        /// PaperInfo and no script runs. Otherwise startExamSession is called with the paper sid,
        /// notice id and pid placed into the script text. The result's data.data holds userPaperId,
        /// endpwd, delayPwd and resourceUploadIp. On failure the server message is thrown, and
        /// PreparePaper's failure callback shows it.
        /// </summary>
        public virtual string StartSession()
        {
            if (PaperInfo.HaveExamRecord)
            {
                // 返回已有的考试记录
                EndPassword = PaperInfo.EndPassword;
                DelayPassword = PaperInfo.DelayPassword;
                ResourceUploadIp = PaperInfo.ResourceUploadIp;
                return PaperInfo.RecoverySessionId;
            }

            var paperId = PaperInfo.Paper.Sid;
            var noticeId = PaperInfo.NoticeId;
            var pid = PaperInfo.Pid;

            var response = ActiveForm().GetBrowser().EvaluateScriptAsync($"startExamSession({paperId},{noticeId},{pid})");
            response.Wait();
            var response1 = JsonUtils.Deserialize<Dictionary<string, object>>(response.Result.Result.ToString());
            if (response1["isSuccess"] is bool && (bool)response1["isSuccess"])
            {
                // The nested data is cast to IDictionary<string, JToken>, because a dictionary
                // deserialized to object keeps inner JSON objects as tokens.
                object id = ((IDictionary<string, JToken>)response1["data"])["data"]["userPaperId"];
                EndPassword = ((IDictionary<string, JToken>)response1["data"])["data"]["endpwd"].ToString();
                DelayPassword = ((IDictionary<string, JToken>)response1["data"])["data"]["delayPwd"].ToString();
                ResourceUploadIp = ((IDictionary<string, JToken>)response1["data"])["data"]["resourceUploadIp"].ToString();
                return id.ToString();
            }

            throw new Exception(response1["message"].ToString());
        }

        public override string GetKsAvatar() => PaperInfo?.KsAvatar;

        public override string GetKsTicketNumber() => PaperInfo?.KsTicketNumber;

        public string GetOverPassword()
        {
            return EndPassword;
        }

        public string GetDelayPassword()
        {
            return DelayPassword;
        }

        public string GetResourceUploadIp()
        {
            return ResourceUploadIp;
        }

        public string GetClassId()
        {
            return PaperInfo.ClassId;
        }

        public string GetNoticeId()
        {
            return PaperInfo.NoticeId;
        }

        protected override bool ShouldCanReAnswer() => true;

        public override string GetKsName() => PaperInfo.KsName;

        /// <summary>
        /// Minutes to seconds, for example 120 minutes gives 7200 seconds. A null PaperInfo gives
        /// 0.
        /// </summary>
        public override ulong GetTotalDurationSeconds() => (ulong)(PaperInfo?.TotalDuration * 60 ?? 0);

        public override string GetTimerType() => TimerType.Down.ToString();

        /// <summary>
        /// Milliseconds to whole seconds by integer division, for example 5,399,500 ms gives 5399.
        /// With no timer the result is 0.
        /// </summary>
        public override ulong GetRemainDurationSeconds() => PaperTimer?.GetRemainDuration() / 1000 ?? 0;

        public override void RefreshAppBar() => AppBar?.RefreshData();

        public string GetSessionId() => Session;

        /// <summary>
        /// RemainDuration is set to timeToAdd minutes, not added to. IsAddedTime is set before the
        /// active form closes, so if that form is the exit page its close handler shows the main
        /// page again. The old timer is stopped and detached before CreateTimer starts a new
        /// countdown from timeToAdd.
        /// </summary>
        public void HandleTimeAdded(int timeToAdd)
        {
            IsAddedTime = true;

            PaperInfo.RemainDuration = timeToAdd;
            ActiveForm().Invoke(new Action(() =>
            {
                AppBar?.Show();
                ActiveForm().Close();

                if (PaperTimer != null)
                {
                    PaperTimer.StopTimer();
                    PaperTimer.Elapsed -= OnRemainDurationUpdated;
                }

                CreateTimer();
            }));
        }

        public override string GetTextAnalyzeUrl() => HostEnvironment.Instance.GetProperty("simulationTestTextAnalyze");

        public override string GetVideoAnalyzeUrl() => HostEnvironment.Instance.GetProperty("simulationTestVideoAnalyze");

        protected override void ProcessTimerUpdated()
        {
            // CloseBrowsers runs on a separate task so each tick is not held up, then the base
            // tick processing runs.
            Task.Factory.StartNew(CloseBrowsers);
            base.ProcessTimerUpdated();
        }

        /// <summary>
        /// Ids are numbered from 1 in the order Directory.GetFiles returns the files. The captured
        /// index goes up once per file while ToList enumerates, so three files get ids 1, 2 and 3.
        /// </summary>
        public List<OriginalResource> GetOriginalResourceList()
        {
            var workspace = GetOriginalResourceDirectory();
            string[] files = Directory.GetFiles(workspace);

            int index = 1;
            return files.Select(file => new FileInfo(file)).Select(fi => new OriginalResource() {
                    Id = index++,
                    Path = fi.FullName,
                    Ext = Path.GetExtension(fi.FullName),
                    FileNameWithOutExt = Path.GetFileNameWithoutExtension(fi.FullName),
                    FileName = Path.GetFileName(fi.FullName),
                    Length = fi.Length
                })
                .ToList();
        }

        public bool IsCheating()
        {
            // KsFileObserver exists only after TraceFiles has run when the main page was shown.
            return CheatUtil.IsCheating(KsFileObserver.GetEventNodes());   
        }
    }
}
