/*
 * Exercises the JSBridge object that the launcher window registers for its pages, calling its
 * methods straight from the test thread while the real program runs. Each test instance starts the
 * assembly's entry point on its own STA thread and waits until a form named "Login" has an
 * initialized browser. It then takes the bridge from that browser's JavaScript objects and makes a
 * fresh temporary folder. Window state is read back on the UI thread through Invoke, and effects
 * that may lag are polled for up to five seconds. Dispose closes the launcher, waits for the UI
 * thread and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ionic.Zip;
using Newtonsoft.Json.Linq;
using WELSAVIO.Base.Form;
using WELSAVIO.Base.JSB;
using WELSAVIO.Base.Util.FS;
using Xunit;

namespace Tests.ClientWindows
{
    /// <summary>
    /// All classes in this collection start the same program and find forms through static lookups
    /// by name, so they run one after another. With DisableParallelization the collection also
    /// never runs alongside other collections.
    /// </summary>
    [CollectionDefinition("Client windows", DisableParallelization = true)]
    public class ClientWindowsCollection { }

    /// <summary>The bridge jobs as a page calls them: on the JSBridge object the launcher registered.</summary>
    [Collection("Client windows")]
    public class JSBridgeTests : IDisposable
    {
        private readonly Thread _ui;
        private readonly WebForm _launcher;
        private readonly JSBridge _jsb;
        /// <summary>
        /// A new folder per test instance, named from a fresh GUID, so files left by one test
        /// cannot affect another; Dispose deletes it recursively.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "jsb-" + Guid.NewGuid().ToString("N"));

        public JSBridgeTests()
        {
            var main = typeof(WebForm).Assembly.EntryPoint;
            // Runs the program's Main in this process; Invoke(null, null) only works when the
            // entry point is static and takes no parameters.
            _ui = new Thread(() => main.Invoke(null, null));
            // WinForms and the embedded browser need a single-threaded apartment, and the
            // apartment has to be set before Start.
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.Start();
            WebForm launcher = null;
            // Polls for up to 20 seconds; the assignment inside the lambda keeps the form from the
            // last check, and the bridge is read only once the browser reports
            // IsBrowserInitialized.
            Assert.True(SpinWait.SpinUntil(() => (launcher = WebForm.FindByName("Login").FirstOrDefault()) != null
                                                 && launcher.GetBrowser().IsBrowserInitialized, 20000));
            _launcher = launcher;
            // The same instance a page script reaches as JSBridge, so calls made here take the
            // page's path into the bridge.
            _jsb = (JSBridge) launcher.GetBrowser().JavascriptObjects["JSBridge"];
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // Close has to run on the UI thread, so it is marshalled with Invoke; Join's 20-second
            // bound keeps Dispose from hanging on a thread that does not end, and its result is
            // not checked.
            _launcher.Invoke(new Action(() => _launcher.Close(true)));
            _ui.Join(20000);
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Control.Invoke blocks until the delegate has run on the UI thread and returns its result
        /// boxed, hence the cast.
        /// </summary>
        private T OnUi<T>(Func<T> read) => (T) _launcher.Invoke(read);

        /// <summary>
        /// Returns false after five seconds without success, and every caller wraps it in
        /// Assert.True.
        /// </summary>
        private static bool Until(Func<bool> condition) => SpinWait.SpinUntil(condition, 5000);

        // Minimise and maximise are left to the window manager, which Xvfb alone does not have.
        [Fact]
        public void WindowControl()
        {
            // Visibility is polled through Until rather than read once, which gives the change
            // time to reach the UI thread.
            _jsb.Hide();
            Assert.True(Until(() => !OnUi(() => _launcher.Visible)));
            _jsb.Show();
            Assert.True(Until(() => OnUi(() => _launcher.Visible)));

            _jsb.Resize(800, 600);
            // ViewPortSize packs the width into the high 16 bits and the height into the low 16
            // bits: 800 << 16 | 600 is 52,428,800 + 600 = 52,429,400. The shift binds tighter than
            // |, so no parentheses are needed.
            Assert.Equal(800 << 16 | 600, _jsb.ViewPortSize());
            _jsb.SetWindowPos(10, 20, 700, 500);
            // Rectangle equality compares both location and size, so position and size must both
            // match.
            Assert.True(Until(() => OnUi(() => _launcher.Bounds) == new Rectangle(10, 20, 700, 500)));
            _jsb.FullScreen();
            Assert.True(_jsb.IsFullScreen());
            _jsb.ExitFullScreen();
            Assert.False(_jsb.IsFullScreen());
            _jsb.TopMost(true);
            Assert.True(_jsb.IsTopMost());

            // EnumerateWindows returns JSON text, which is checked here only for the name property
            // of the new window.
            _jsb.OpenNewWindow("http://127.0.0.1/second.html", "Second", 640, 480, "Normal");
            Assert.True(Until(() => WebForm.FindByName("Second").Any()));
            Assert.Contains("\"name\":\"Second\"", _jsb.EnumerateWindows());
            // Called with an empty name, OpenNewUniqueDialog must throw exactly System.Exception,
            // because Assert.Throws fails on a derived type.
            Assert.Throws<Exception>(() => _jsb.OpenNewUniqueDialog("/x.html", "", 300, 200, false));

            // A dialog that hides its parent shows it again when it closes.
            _jsb.OpenNewDialog("/Resource/Pages/dialog.html", "Dialog", 300, 200, true);
            // Single and the visibility check below are not polled, so the dialog must already be
            // registered, and the launcher hidden, when OpenNewDialog returns.
            var dialog = WebForm.FindByName("Dialog").Single();
            Assert.False(OnUi(() => _launcher.Visible));
            ((JSBridge) dialog.GetBrowser().JavascriptObjects["JSBridge"]).CloseWindow("done");
            Assert.True(Until(() => OnUi(() => _launcher.Visible)));
            // CloseCase holds the argument passed to CloseWindow, and a closed dialog must also
            // leave WebForm.Browsers.
            Assert.Equal("done", dialog.CloseCase);
            Assert.DoesNotContain(dialog, WebForm.Browsers);
        }

        [Fact]
        public void FilesAndData()
        {
            // Builds src with a.txt holding three characters and sub/b.txt; the copy, zip and info
            // calls below all use these files.
            var src = Directory.CreateDirectory(Path.Combine(_dir, "src")).FullName;
            File.WriteAllText(Path.Combine(src, "a.txt"), "abc");
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "b");
            var a = Path.Combine(src, "a.txt");

            // Only files under the application or the candidates' folder are read.
            Assert.Throws<UnauthorizedAccessException>(() => _jsb.GetFileAsDataURL(a));
            // A copy in a subfolder of FileSynchronizer.KsFileDirectory, named after this test's
            // folder, is readable and comes back as an application/stream base64 data URL. The
            // subfolder is deleted right afterwards so no test files stay in that folder.
            var ks = Directory.CreateDirectory(Path.Combine(FileSynchronizer.KsFileDirectory, Path.GetFileName(_dir))).FullName;
            File.Copy(a, Path.Combine(ks, "a.txt"));
            Assert.Equal("data:application/stream;base64,YWJj", _jsb.GetFileAsDataURL(Path.Combine(ks, "a.txt")));
            Directory.Delete(ks, true);
            var dst = Directory.CreateDirectory(Path.Combine(_dir, "dst")).FullName;
            // dst already holds an a.txt with other content, so the next assertion shows that
            // CopyFilesToDir overwrites. b.txt shows that a file from a subfolder lands directly
            // in the target; the file list is passed as JSON array text.
            File.WriteAllText(Path.Combine(dst, "a.txt"), "old");
            _jsb.CopyFilesToDir(dst, new JArray(a, Path.Combine(src, "sub", "b.txt")).ToString());
            Assert.Equal("abc", File.ReadAllText(Path.Combine(dst, "a.txt")));
            Assert.True(File.Exists(Path.Combine(dst, "b.txt")));

            // ZipTo returns the path of the archive it wrote; entries are compared without
            // directory entries and sorted, and the nested file uses the forward slash that ZIP
            // entry names use.
            using (var zip = ZipFile.Read(_jsb.ZipTo(src, "jsb-test.zip")))
            {
                Assert.Equal(new[] { "a.txt", "sub/b.txt" }, zip.Entries.Where(e => !e.IsDirectory).Select(e => e.FileName).OrderBy(n => n));
            }
            // Non-ASCII text makes the round trip show that the text encoding survives compression
            // and decompression.
            Assert.Equal("考试 gzip", _jsb.GzipDecompress(_jsb.GzipCompress("考试 gzip")));

            // GetFileInfo answers with a JSON envelope: for an existing file Data holds sha1 and
            // size (3 bytes here), and for a missing file Code is -1.
            var info = JObject.Parse(_jsb.GetFileInfo(a));
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", (string) info["Data"]["sha1"]);
            Assert.Equal(3, (int) info["Data"]["size"]);
            Assert.Equal(-1, (int) JObject.Parse(_jsb.GetFileInfo(Path.Combine(_dir, "missing.txt")))["Code"]);

            // The QR image is asked for at 120 by 100; the payload after the first comma is
            // decoded into a bitmap to check that exactly this size came back.
            var qr = _jsb.GenerateQRCode("http://127.0.0.1/ks", 120, 100);
            Assert.StartsWith("data:image/png;base64,", qr);
            using (var image = new Bitmap(new MemoryStream(Convert.FromBase64String(qr.Substring(qr.IndexOf(',') + 1)))))
            {
                Assert.Equal(new Size(120, 100), image.Size);
            }

            var markFile = Path.Combine(_dir, "mark.xml");
            File.WriteAllText(markFile, "<QuestItem><Group FileName='a.docx' OfficeType='1' ParseType='2'>" +
                "<Point WepType='ParaFind'><MarkRuleGroup Para='1' FullScore='2'/></Point>" +
                "<Point WepType='ParaFind'><MarkRuleGroup LogicOper='Or'><R Para='1' FullScore='1.5'/><R Para='2' FullScore='2.5'/></MarkRuleGroup></Point></Group></QuestItem>");
            // 4.5 comes from 2 for the first point plus 2.5 for the Or group, whose full score is
            // its largest rule, as RuleTests also shows.
            Assert.Equal(4.5, _jsb.ParseMarkFileFullScore(markFile, "Word"));
        }

        [Fact]
        public void Network()
        {
            // Port 0 lets the system pick an unused loopback port, which the HTTP listener then
            // binds on the prefix.
            var port = FreePort();
            var prefix = $"http://127.0.0.1:{port}/";
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            var requests = new List<string>();
            // Serves requests on a background thread until the listener is closed, when GetContext
            // throws and the loop returns. Each request is recorded as method, content type,
            // Authorization header and body, under a lock because the test thread reads the list.
            // Every answer echoes "answer " plus the path, and /missing also gets status 404.
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    var request = context.Request;
                    var body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                    lock (requests) requests.Add($"{request.HttpMethod} {request.ContentType} {request.Headers["Authorization"]}\n{body}");
                    if (request.Url.AbsolutePath == "/missing") context.Response.StatusCode = 404;
                    var answer = Encoding.UTF8.GetBytes("answer " + request.Url.AbsolutePath);
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            try
            {
                var file = Path.Combine(_dir, "up.txt");
                File.WriteAllText(file, "upload 上传");

                // PostForm takes its headers, form fields and files as JSON objects, and the file
                // is given by its path.
                Assert.Equal("answer /form", _jsb.PostForm(prefix + "form", "{\"Authorization\":\"Bearer t\"}",
                    "{\"name\":\"张三\"}", new JObject { ["file"] = file }.ToString()));
                // Single requires exactly one request. The server records the body before it
                // writes the response, so the record already exists when PostForm returns.
                var posted = requests.Single();
                Assert.StartsWith("POST multipart/form-data", posted);
                Assert.Contains("Bearer t", posted);
                Assert.Contains("张三", posted);
                Assert.Contains("filename=up.txt", posted);
                Assert.Contains("upload 上传", posted);

                // The sync folder does not exist beforehand, so SyncRemoteRes has to create it; it
                // returns the local path it wrote, and a 404 comes back as WebException.
                var local = _jsb.SyncRemoteRes(prefix + "res/a.txt", Path.Combine(_dir, "sync", "a.txt"));
                Assert.Equal("answer /res/a.txt", File.ReadAllText(local));
                Assert.Throws<WebException>(() => _jsb.SyncRemoteRes(prefix + "missing", Path.Combine(_dir, "m.txt")));

                // Code 0 marks success, and the object key ends up as a file under
                // oss/example-bucket in the application folder, where the test reads it back.
                Assert.Equal(0, (int) JObject.Parse(_jsb.UploadFileToOSS("jsb/up.txt", file))["Code"]);
                Assert.Equal("upload 上传", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "oss/example-bucket/jsb/up.txt")));

                // The local upload server keeps a file under its own (non-ASCII) name and serves it back.
                _jsb.StartFileUploadServer();
                var named = Path.Combine(_dir, "上传 one.txt");
                File.WriteAllText(named, "upload 上传");
                // The server on port 8090 answers with a JSON array holding one address for the
                // single uploaded file; with null headers and fields, only the file is posted.
                var address = (string) JArray.Parse(_jsb.PostForm("http://127.0.0.1:8090/", null, null, new JObject { ["f1"] = named }.ToString())).Single();
                Assert.EndsWith(Uri.EscapeDataString("上传 one.txt"), address);
                // Downloading the returned address must give back byte-for-byte what was uploaded.
                Assert.Equal(File.ReadAllBytes(named), File.ReadAllBytes(_jsb.SyncRemoteRes(address, Path.Combine(_dir, "back.txt"))));
            }
            finally
            {
                listener.Close();
            }
        }

        private static int FreePort()
        {
            // Stopping the probe frees the port for the listener that binds it next.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
