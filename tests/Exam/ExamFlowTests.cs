/*
 * Drives a whole exam in the running program. A class fixture starts the program once and keeps
 * its launcher, and each test calls Begin to go from the launcher through login.html to main.html
 * with a two-item paper built in a temporary folder. Page scripts are replaced by ScriptHandler
 * delegates that answer with fixed JSON, and the tests call the pages' TEngine objects and click
 * app-bar buttons as a candidate would. Pages are found by the end of their URL in
 * WebForm.Browsers and are waited for up to 20 seconds. Dispose closes the engine's forms until no
 * engine is left and the launcher is visible, so every test starts from the launcher.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Newtonsoft.Json.Linq;
using WELSAVIO.Base.Form;
using WELSAVIO.Business;
using WELSAVIO.Business.Engine;
using WELSAVIO.Business.Exam;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Tests.Exam
{
    /// <summary>
    /// The exam as the launcher page starts it and the exam pages drive it (through "TEngine" and the app bar);
    /// the tests play the page scripts the engine calls.
    /// </summary>
    [Collection("Client windows")]
    public class ExamFlowTests : IClassFixture<ExamFlowTests.Client>, IDisposable
    {
        /// <summary>The program as started: the launcher on its own UI thread.</summary>
        public class Client : IDisposable
        {
            /// <summary>
            /// Set by the constructor once the launcher's browser is initialized and shared by all
            /// tests through the fixture.
            /// </summary>
            public WebForm Launcher;
            private readonly Thread _ui;

            public Client()
            {
                var main = typeof(WebForm).Assembly.EntryPoint;
                _ui = new Thread(() => main.Invoke(null, null));
                _ui.SetApartmentState(ApartmentState.STA);
                _ui.Start();
                // Until asserts, so a launcher that is not ready within 20 seconds fails the
                // fixture itself.
                Until(() => (Launcher = WebForm.FindByName("Login").FirstOrDefault()) != null
                            && Launcher.GetBrowser().IsBrowserInitialized);
            }

            public void Dispose()
            {
                // BeginInvoke does not wait for Close to run; Join then bounds how long disposal
                // waits for the program to end.
                Launcher.BeginInvoke(new Action(Launcher.Close));
                _ui.Join(20000);
            }
        }

        private readonly WebForm _launcher;
        /// <summary>
        /// A new folder holding the paper's source files, answer.docx and q1.png, which the engine
        /// copies for the candidate.
        /// </summary>
        private readonly string _source = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        private ExamEngine _engine;
        private WebForm _main;

        public ExamFlowTests(Client client)
        {
            _launcher = client.Launcher;
        }

        /// <summary>
        /// Unlike the helper in the bridge tests, this one asserts on timeout and waits up to 20
        /// seconds.
        /// </summary>
        private static void Until(Func<bool> condition) => Assert.True(SpinWait.SpinUntil(condition, 20000));

        private static WebForm Page(string name)
        {
            // Browsers is locked during the search because windows are added and removed from
            // other threads; a page matches when its URL ends with a slash and the page name.
            lock (WebForm.Browsers) return WebForm.Browsers.FirstOrDefault(form => form.Url.EndsWith("/" + name));
        }

        private static WebForm WaitForPage(string name)
        {
            WebForm page = null;
            // Shown on the UI thread (Invoke from here marshals), and that call has returned.
            Until(() => (page = Page(name)) != null && page.IsHandleCreated && page.InvokeRequired && page.Visible);
            // Posts an empty delegate and waits for it, so the UI thread has worked through what
            // was queued before.
            page.Invoke(new Action(() => { }));
            return page;
        }

        private static ExamEngineWrapper TEngine(WebForm form) => (ExamEngineWrapper) form.GetBrowser().JavascriptObjects["TEngine"];

        // A page script's answer: {isSuccess, data}
        private static Func<string, JavascriptResponse> Answer(string data) =>
            script => new JavascriptResponse { Success = true, Result = "{\"isSuccess\":true,\"data\":" + data + "}" };

        /// <summary>
        /// Answers every script on a page as a save that succeeded, whatever the script text is.
        /// </summary>
        private static readonly Func<string, JavascriptResponse> Saved = Answer("{\"status\":\"success\",\"message\":\"saved\"}");

        private static void Click(string button)
        {
            // Single requires exactly one app bar. The button is searched for on the bar's thread,
            // and its click is posted with BeginInvoke so a modal window opened by the click
            // cannot keep this Invoke from returning. Polling goes on until the button exists.
            var bar = Application.OpenForms.OfType<FormAppBar>().Single();
            Until(() => (bool) bar.Invoke(new Func<bool>(() =>
            {
                var control = bar.Controls.Find(button, true).OfType<Button>().FirstOrDefault();
                if (control != null) bar.BeginInvoke(new Action(control.PerformClick));
                return control != null;
            })));
        }

        /// <summary>
        /// The candidate's copy of the Word answer file, in the folder the main page's engine
        /// reports.
        /// </summary>
        private string KsFile => Path.Combine(TEngine(_main).GetKsDirectory(), "answer.docx");

        /// <summary>
        /// From the launcher to the main page with a paper of a choice question (with a picture) and a Word question
        /// (its file is handed out and is the answer file).
        /// </summary>
        private void Begin()
        {
            // A one-paragraph Word document that serves both as the handed-out original and as the
            // answer file.
            using (var doc = WordprocessingDocument.Create(Path.Combine(_source, "answer.docx"), WordprocessingDocumentType.Document))
            {
                doc.AddMainDocumentPart().Document = new W.Document(new W.Body(new W.Paragraph(new W.Run(new W.Text("Type here")))));
            }

            // Only a few bytes are written, since the tests check that the picture is copied, not
            // what it shows.
            File.WriteAllBytes(Path.Combine(_source, "q1.png"), new byte[] { 137, 80, 78, 71 });
            var picture = new Uri(Path.Combine(_source, "q1.png")).AbsoluteUri;
            // Item 1 refers to the picture both in its Content and its Resources, so its rewritten
            // src can be checked. Item 2 names answer.docx as its reply file and as its original
            // resource.
            var paper = new JObject
            {
                ["KsTicketNumber"] = "T001", ["KsName"] = "Zhang San", ["NoticeId"] = "11", ["Pid"] = "5",
                ["IsAllowsUseBrowser"] = true, ["IsViewScore"] = true, ["IsFullScreen"] = true, ["TotalDuration"] = 90, ["RemainDuration"] = 30,
                ["Paper"] = new JObject
                {
                    ["Sid"] = "1001",
                    ["Items"] = new JArray(
                        new JObject { ["Sid"] = "1", ["Type"] = "Choice", ["Content"] = $"<img src=\"{picture}\">", ["Resources"] = new JArray(picture) },
                        new JObject
                        {
                            ["Sid"] = "2", ["Type"] = "Word", ["ReplyFiles"] = new JArray("answer.docx"),
                            ["OriginalResources"] = new JArray(new Uri(Path.Combine(_source, "answer.docx")).AbsoluteUri)
                        })
                }
            };

            // The login page's script handler answers with userPaperId 77, which GetSessionId
            // returns later.
            TEngine(_launcher).Start("");
            var login = WaitForPage("login.html");
            login.GetBrowser().ScriptHandler = Answer("{\"data\":{\"userPaperId\":77,\"endpwd\":\"e\",\"delayPwd\":\"d\",\"resourceUploadIp\":\"127.0.0.1\"}}");
            // PreparePaper is called on the login page's engine object; main.html follows, and its
            // scripts get the Saved answer.
            TEngine(login).PreparePaper(paper.ToString());
            _main = WaitForPage("main.html");
            _main.GetBrowser().ScriptHandler = Saved;
            _engine = ExamEngine.Instance(null);
            // Begin returns only once the paper timer exists, since the tests read it right away.
            Until(() => _engine.PaperTimer != null);
        }

        private WebForm RunOutOfTime()
        {
            // Setting the remaining duration to 1500 runs the paper out of time, and exit.html is
            // awaited.
            _engine.PaperTimer.SetRemainDuration(1500);
            return WaitForPage("exit.html");
        }

        /// <summary>Ends the exam as the exit page does; the launcher is back.</summary>
        public void Dispose()
        {
            // Closes the engine's active form up to 20 times, waiting up to a second each time,
            // because several forms may need closing before the engine goes away. Only a form with
            // a handle can take BeginInvoke.
            for (var i = 0; i < 20 && !ExamEngine.IsNoInstance(); i++)
            {
                var form = ExamEngine.Instance(null).ActiveForm();
                if (form.IsHandleCreated) form.BeginInvoke(new Action(() => form.Close(true)));
                SpinWait.SpinUntil(() => form.IsDisposed || ExamEngine.IsNoInstance(), 1000);
            }

            // The next test needs the launcher visible again with no engine left.
            Until(() => ExamEngine.IsNoInstance() && _launcher.Visible);
        }

        [Fact]
        public void PreparePaperFillsTheCandidateFolder()
        {
            Begin();

            // 77 is the userPaperId returned by the login page's handler in Begin.
            Assert.Equal("77", TEngine(_main).GetSessionId());
            Assert.Equal(File.ReadAllBytes(Path.Combine(_source, "answer.docx")), File.ReadAllBytes(KsFile));
            // The picture src in the prepared paper must point to an existing local file and no
            // longer into the source folder.
            var picture = Regex.Match(_engine.Paper.Items[0].Content, "src=\"([^\"]+)\"").Groups[1].Value;
            Assert.DoesNotContain(_source, picture);
            Assert.True(File.Exists(new Uri(picture).LocalPath));
        }

        [Fact]
        public void TimerCountsDownAndSubmitsOnTimeOut()
        {
            Begin();
            // A drop in the remaining seconds shows that the timer runs before time is forced out.
            var remain = _engine.GetRemainDurationSeconds();
            Until(() => _engine.GetRemainDurationSeconds() < remain);

            RunOutOfTime();

            // Running out of time submits programmatically, destroys the timer and hides the main
            // page.
            Assert.Equal(SubmitCause.Programatically, _engine.SubmitCause);
            Assert.Equal(TimerState.Destroyed, _engine.PaperTimer.GetState());
            Assert.False(_main.Visible);
        }

        [Fact]
        public void AddedTimeReplacesTheRemainingMinutes()
        {
            Begin();
            var exit = RunOutOfTime();

            // Adding 20 closes the exit page and shows main again with about 20 minutes left; the
            // range of 1140 to 1200 seconds allows for time passing while waiting.
            TEngine(exit).HandleTimeAdded(20);

            Until(() => Page("exit.html") == null && _main.Visible);
            Assert.InRange(_engine.GetRemainDurationSeconds(), 19 * 60UL, 20 * 60UL);
            Assert.Equal(TimerState.Running, _engine.PaperTimer.GetState());
        }

        [Fact]
        public void SubmitStopsAtAMissingAnswerFileAndAnOpenProgram()
        {
            Begin();
            TEngine(_main).SetReply("1", "B");
            TEngine(_main).SetReply("2", "done");
            // The answer file is deleted, and a copy of sleep named WINWORD runs for 60 seconds,
            // so the submit sees both a missing answer file and an open program.
            File.Delete(KsFile);
            var word = Path.Combine(_source, "WINWORD");
            File.Copy("/bin/sleep", word);
            Process.Start("chmod", $"+x {word}").WaitForExit();
            var program = Process.Start(word, "60");
            try
            {
                // The missing-file tip is confirmed with OK and then the open-program tip is
                // cancelled. After that no exit or score summary page may appear, and main has to
                // stay visible.
                Click("SubmitPaper");
                var fileTip = WaitForPage("answer-file-not-exists-tip.html");
                fileTip.Invoke(new Action(() => fileTip.DialogResult = DialogResult.OK));
                var programTip = WaitForPage("app-not-close-tip.html");
                programTip.Invoke(new Action(() => programTip.DialogResult = DialogResult.Cancel));

                Until(() => Page("app-not-close-tip.html") == null);
                Assert.Null(Page("exit.html"));
                Assert.Null(Page("scoring-sum.html"));
                Assert.True(_main.Visible);
            }
            finally
            {
                // The WINWORD process is killed even when an assertion fails, so it cannot outlive
                // the test.
                program.Kill();
            }
        }

        [Fact]
        public void ChoicePartStartsAndFinishes()
        {
            Begin();
            TEngine(_main).SetReply("1", "B");

            // StartChoice hides main and shows choice.html full screen and topmost, with item 1
            // active; the app bar's SubmitChoice brings main back and marks the choice part as
            // submitted.
            TEngine(_main).StartChoice();
            var choice = WaitForPage("choice.html");
            choice.GetBrowser().ScriptHandler = Saved;
            Until(() => _engine.IsInChoiceReplyUI);
            Assert.True(choice.IsFullScreenMode && choice.TopMost);
            Assert.Equal("1", _engine.ActiveItem.Sid);
            Assert.False(_main.Visible);

            Click("SubmitChoice");

            Until(() => Page("choice.html") == null && _main.Visible);
            Assert.True(_engine.IsChoiceQuestionsSubmit);
            Assert.False(_engine.IsInChoiceReplyUI);
        }

        [Fact]
        public void OriginalResourcesAreListed()
        {
            Begin();

            // Exactly one original resource is listed: answer.docx with Id 1 and the size of the
            // candidate's copy.
            var list = JArray.Parse(TEngine(_main).GetOriginalResourceList());

            var resource = Assert.Single(list);
            Assert.Equal(1, (int) resource["Id"]);
            Assert.Equal("answer.docx", (string) resource["FileName"]);
            Assert.Equal(new FileInfo(KsFile).Length, (long) resource["Length"]);
        }

        [Fact]
        public void AnAnswerFileSavedUnchangedCountsAsCheating()
        {
            Begin();
            Assert.False(TEngine(_main).IsCheating());

            // A newer write time with unchanged content counts as cheating, and appending text
            // clears it; both states are polled through Until.
            File.SetLastWriteTime(KsFile, DateTime.Now.AddMinutes(1));
            Until(() => TEngine(_main).IsCheating());

            File.AppendAllText(KsFile, "edited");
            Until(() => !TEngine(_main).IsCheating());
        }
    }
}
