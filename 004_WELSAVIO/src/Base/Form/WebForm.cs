using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CefSharp;
using CefSharp.Handler;
using CefSharp.WinForms;
using log4net;
using WELSAVIO.Base.JSB;
using WELSAVIO.Base.Key;
using WELSAVIO.Base.Util;
using WELSAVIO.Business;
using WELSAVIO.Business.Engine;

namespace WELSAVIO.Base.Form
{
    public partial class WebForm : BorderlessBrowserForm
    {
        /// <summary>
        /// Per-instance log4net logger; DisposeBrowser uses it to record browser disposal and any
        /// failure during it.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(typeof(WebForm));

        /// <summary>
        /// Title given to every form built by the LoadUrl overloads and the shorter factory
        /// overloads.
        /// </summary>
        public const string DefaultTitle = "等考平台";

        /// <summary>
        /// Registry of open forms, searched by FindByName; OnFormClosed removes a form from it
        /// while holding a lock on the list.
        /// </summary>
        public static readonly List<WebForm> Browsers = new List<WebForm>();
        /// <summary>
        /// Hotkey id for Ctrl+F12. It is passed to AppHotKey.RegKey and UnRegKey, and compared with
        /// WParam to recognise the hotkey message.
        /// </summary>
        private const int DevTools = 13682;
        /// <summary>
        /// The hosted browser; RedrawBrowser, AdjustWebWindowStatus and DisposeBrowser each return
        /// early when it is null.
        /// </summary>
        private readonly ChromiumWebBrowser _webBrowser;

        public readonly string Id;
        /// <summary>
        /// Name matched by FindByName; several forms may share one name.
        /// </summary>
        public readonly string WindowName;

        /// <summary>
        /// Timer disposed once in OnFormClosed, so its lifetime ends when the form closes.
        /// </summary>
        private System.Windows.Forms.Timer _timer;

        /// <summary>
        /// SetWindowPos flag bits; RedrawBrowser combines SWP_SHOWWINDOW and SWP_NOZORDER to show
        /// the browser window without changing its z-order.
        /// </summary>
        private const int SWP_NOSIZE = 1;
        private const int SWP_NOMOVE = 2;
        private const int SWP_NOZORDER = 4;
        private const int SWP_NOACTIVATE = 16;
        private const int SWP_SHOWWINDOW = 64;
        private const int SWP_HIDEWINDOW = 128;
        private const int SWP_DRAWFRAME = 32;
        private const int SWP_NOOWNERZORDER = 512;

        /// <summary>
        /// Last window rectangle large enough to restore to. OnWindowMaximized saves it and
        /// OnWindowRestore2Normal applies it.
        /// </summary>
        private Rectangle _normalRect;
        private System.Windows.Forms.Timer mTimer;

        public string Url { get; }

        /// <summary>
        /// Guards that make OnClosed and OnFormClosed run their base logic only once, even if the
        /// event is raised again.
        /// </summary>
        private bool IsCalledClosed { get; set; }
        private bool IsCalledFormClosed { get; set; }

        private static int Indexer { get; set; }

        public int Index { get; private set; }

        /// <summary>
        /// Copies the page title into the form caption on the UI thread. Any exception, such as
        /// from Invoke on a disposed form, is ignored.
        /// </summary>
        private void OnReceivedTitle(object sender, TitleChangedEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action(() =>
                    {
                        this.Text = e.Title;
                    }));
                }
                else
                {
                    this.Text = e.Title;
                }
            }
            catch (Exception qe)
            {
            }
        }

        /// <summary>
        /// When true, closing is turned into minimizing; both Close overloads can clear it before
        /// closing.
        /// </summary>
        public bool PreventClose { get; set; }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Setting Cancel stops the close, and the window is minimized so it still leaves the
            // screen.
            if (PreventClose)
            {
                e.Cancel = true;
                WindowState = FormWindowState.Minimized;
            }

            base.OnClosing(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Centres on screen at load; OnShown later re-centres on the parent.
            CenterToScreen();
        }

        /// <summary>
        /// Lets a borderless window be moved by dragging page content.
        /// </summary>
        private void SupportWindowDrag()
        {
            _webBrowser.DragHandler = new WindowBorderlessDragHandler(this);
            _webBrowser.IsBrowserInitializedChanged += (sender, args) =>
            {
                // The event also fires with false, for example when the browser is torn down, so
                // only the true transition installs the interceptor.
                if (!args.IsBrowserInitialized)
                {
                    return;
                }

                // A new handler is created on each initialized notification and bound to this form
                // and browser.
                var messageHandler = new WindowDragHandler(this, _webBrowser);
                ChromeWidgetMessageInterceptor.SetupLoop(this, _webBrowser, messageHandler);
            };
        }

        /// <summary>
        /// Shorthand overloads that forward to the full LoadUrl; width and height of -1 are passed
        /// unchanged to the constructor.
        /// </summary>
        public static void LoadUrl(string url, int width = -1, int height = -1,
            FormWindowState windowState = FormWindowState.Normal,
            string name = null)
        {
            LoadUrl(DefaultTitle, url, false, width, height, windowState, name);
        }

        public static void LoadUrl(string url, bool asDialog, int width = -1, int height = -1,
            FormWindowState windowState = FormWindowState.Normal,
            string name = null)
        {
            LoadUrl(DefaultTitle, url, asDialog, width, height, windowState, name);
        }

        public static void LoadUrl(string title, string url, bool asDialog, int width = -1, int height = -1,
            FormWindowState windowState = FormWindowState.Normal,
            string name = null)
        {
            // The title argument is not forwarded; DefaultTitle is passed to the constructor.
            WebForm webForm = new WebForm(DefaultTitle, url, width, height, null, name)
            {
                WindowState = windowState
            };
            // ShowDialog blocks the caller until the form closes. Show returns at once, and
            // Activate then brings the new form to the front.
            if (asDialog)
            {
                webForm.ShowDialog();
            }
            else
            {
                webForm.Show();
                webForm.Activate();
            }
        }

        public static void LoadLocalFileBaseApplicationPath(string title, string url, bool asDialog, int width = -1,
            int height = -1, FormWindowState state = FormWindowState.Normal)
        {
            var assemblyFullPath = System.Windows.Forms.Application.StartupPath + url;
            LoadUrl(title, "file://" + assemblyFullPath, asDialog, width, height, state);
        }

        public static void LoadLocalFileBaseApplicationPath(string title, string url, int width = -1, int height = -1,
            FormWindowState state = FormWindowState.Normal)
        {
            var assemblyFullPath = System.Windows.Forms.Application.StartupPath + url;
            // This overload and the next do not accept a name, so the form is created with a null
            // name.
            LoadUrl(title, "file://" + assemblyFullPath, false, width, height, state);
        }

        public static void LoadLocalFileBaseApplicationPath(string url, int width = -1, int height = -1,
            FormWindowState state = FormWindowState.Normal)
        {
            var assemblyFullPath = System.Windows.Forms.Application.StartupPath + url;
            LoadUrl(DefaultTitle, "file://" + assemblyFullPath, false, width, height, state);
        }

        public static void LoadLocalFileBaseApplicationPath(string url, bool asDialog, int width = -1, int height = -1,
            FormWindowState state = FormWindowState.Normal, string name = null)
        {
            var assemblyFullPath = System.Windows.Forms.Application.StartupPath + url;
            LoadUrl(DefaultTitle, "file://" + assemblyFullPath, asDialog, width, height, state, name);
        }

        /// <summary>
        /// Builds a form without showing it, so the caller chooses Show or ShowDialog and may
        /// supply host properties for page script.
        /// </summary>
        public static WebForm CreateLocalFileBaseApplicationPath(string title, string url, int width = -1,
            int height = -1, IDictionary<string, object> properties = null, string name = null)
        {
            var assemblyFullPath = System.Windows.Forms.Application.StartupPath + url;
            return new WebForm(title, "file://" + assemblyFullPath, width, height, properties, name);
        }

        public static WebForm Create(string title, string url, int width = -1, int height = -1,
            IDictionary<string, object> properties = null, string name = null)
        {
            return new WebForm(title, url, width, height, properties, name);
        }

        public static WebForm CreateLocalFileBaseApplicationPath(string url)
        {
            // Unlike the other path helpers, this one inserts "/" between the startup path and
            // url, so url should not start with a separator.
            var assemblyFullPath = System.Windows.Forms.Application.StartupPath + "/" + url;
            return new WebForm(DefaultTitle, "file://" + assemblyFullPath, -1, -1);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Runs after the first display, so this parent-relative centring replaces the screen
            // centring done in OnLoad.
            CenterToParentSafety();
        }

        protected override void OnWindowMaximized(Rectangle before)
        {
            // Saves the pre-maximize rectangle only if it is big enough. With MinimumSize 800x600,
            // a 1024x768 rectangle is kept and a 640x480 one is ignored. Without a minimum size,
            // both sides must exceed 100 pixels.
            if (!before.IsEmpty)
            {
                if (!this.MinimumSize.IsEmpty)
                {
                    if (before.Width >= this.MinimumSize.Width && before.Height >= this.MinimumSize.Height)
                    {
                        _normalRect = before;
                    }
                }
                else if (before.Width > 100 && before.Height > 100)
                {
                    _normalRect = before;
                }
            }

            // Maximizing fills the working area, which excludes the taskbar; in full-screen mode
            // it fills the whole screen bounds instead.
            var workingArea = Screen.GetWorkingArea(this);
            if (IsFullScreenMode)
            {
                workingArea = Screen.GetBounds(this);
            }

            Location = new Point(workingArea.Left, workingArea.Top);
            Size = new Size(workingArea.Width, workingArea.Height);

            // Also applies the bounds natively with flags 0, so the window is moved, resized and
            // given the top z-order in one call.
            NativeMessageUtil.SetWindowPos(new HandleRef(this, Handle),
                NativeMessageUtil.NullHandleRef,
                workingArea.Left, workingArea.Top, workingArea.Width, workingArea.Height, 0);

            // Nudges the browser child window to repaint, then tells the page the new state.
            RedrawBrowser();
            AdjustWebWindowStatus(FormWindowState.Maximized);
        }

        protected override void OnWindowRestore2Normal(Rectangle before)
        {
            base.OnWindowRestore2Normal(before);

            // An empty saved rectangle means no valid size was captured, so the current bounds are
            // kept.
            if (_normalRect.Width > 0 && _normalRect.Height > 0)
            {
                Location = _normalRect.Location;
                Size = _normalRect.Size;
            }

            RedrawBrowser();
            AdjustWebWindowStatus(FormWindowState.Normal);
        }

        private void AdjustWebWindowStatus(FormWindowState currentState)
        {
            if (_webBrowser == null) return;
            // The enum prints as "Maximized" or "Normal". The typeof guard means pages without
            // adjustWindowState run the script without error.
            _webBrowser.ExecuteScriptAsync("if(typeof(adjustWindowState) === 'function')adjustWindowState('" +
                                           currentState + "')");
        }

        /// <summary>
        /// Thread-safe centring helpers; calls from other threads are marshalled with the blocking
        /// Invoke.
        /// </summary>
        public void CenterToParentSafety()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => { base.CenterToParent(); }));
            }
            else
            {
                base.CenterToParent();
            }
        }

        public void CenterToParent(System.Windows.Forms.Form activeForm)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() =>
                {
                    // Subtraction binds tighter than >>, so this halves the size difference. A
                    // parent 800 wide and a form 400 wide give x = 200, which is then converted to
                    // screen coordinates. If the form is larger, the result is negative and the
                    // form overhangs the parent equally on both sides.
                    int x = activeForm.Width - Width >> 1;
                    int y = activeForm.Height - Height >> 1;
                    Location = activeForm.PointToScreen(new Point(x, y));
                }));
            }
            else
            {
                int x = activeForm.Width - Width >> 1;
                int y = activeForm.Height - Height >> 1;
                Location = activeForm.PointToScreen(new Point(x, y));
            }
        }

        public void CenterToScreenSafety()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => { CenterToScreen(); }));
            }
            else
            {
                CenterToScreen();
            }
        }

        public bool IsResizing { get; set; }

        /// <summary>
        /// Asks the desktop window manager whether composition is on. Any value other than 1 counts
        /// as off.
        /// </summary>
        private bool IsCompositionEnabled()
        {
            int enabled = 0;
            DwmIsCompositionEnabled(ref enabled);
            return (enabled == 1);
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Detect when the resizing is done.
            if (m.Msg == 533)
            {
                IsResizing = false;
            }

            if (m.Msg == 71)
            {
                // Without composition, the browser child window is forced to repaint when this
                // message arrives.
                if (!IsCompositionEnabled())
                {
                    RedrawBrowser();
                }
            }

            var mess = m.Msg;
            if (mess == 5)
            {
                int par = m.WParam.ToInt32();
                // The low 16 bits of lParam carry the width and the high 16 bits the height. For
                // example, 0x01E00280 gives width 640 and height 480.
                ushort width = LOWORD((uint) m.LParam.ToInt32());
                ushort height = HIWORD((uint) m.LParam.ToInt32());

                var r = Screen.GetWorkingArea(this);
                if (IsFullScreenMode)
                {
                    // In full-screen mode with application bars present, the most recently added
                    // bar is left uncovered. The window starts at the bar's left edge and at a top
                    // equal to the bar's height, and its height is the screen height less the
                    // bar's height.
                    var list = ApplicationBar.ApplicationBars;
                    if (list.Count > 0)
                    {
                        var bar = list[list.Count - 1];
                        var screenSize = Screen.GetBounds(this);
                        var rect = new Rectangle(bar.Left, bar.Height, screenSize.Width,
                            screenSize.Height - bar.Height);
                        NativeMessageUtil.SetWindowPos(new HandleRef(this, Handle),
                            NativeMessageUtil.NullHandleRef,
                            rect.Left, rect.Top, rect.Width, rect.Height, 0);
                    }
                    else
                    {
                        var rect = Screen.FromControl(this).Bounds;
                        NativeMessageUtil.SetWindowPos(new HandleRef(this, Handle),
                            NativeMessageUtil.NullHandleRef,
                            rect.Left, rect.Top, rect.Width, rect.Height, 0);
                    }
                }

                // When the size is reported with WParam 2 and exceeds the working area, the window
                // is clamped to that area. Returning here skips both the hotkey handling and
                // base.WndProc for this message.
                if (BlockPositionOutWorkArea && par == 2)
                {
                    if (width > r.Width || height > r.Height)
                    {
                        NativeMessageUtil.SetWindowPos(new HandleRef(this, Handle),
                            NativeMessageUtil.NullHandleRef,
                            r.X, r.Y, r.Width, r.Height, 0);
                        return;
                    }
                }
            }

            // Hotkey handling sees every message that was not clamped above, before the base
            // window procedure runs.
            RegisterGlobalHotKey(m);
            base.WndProc(ref m);
        }

        private void RegisterGlobalHotKey(System.Windows.Forms.Message m)
        {
            // The hotkey is tied to the window handle: it is registered on message 1, released on
            // message 2, and message 786 carrying this id triggers ShowDevTools.
            switch (m.Msg)
            {
                //创建是进行注册
                case 1:
                    AppHotKey.RegKey(Handle, DevTools, AppHotKey.KeyModifiers.Ctrl,
                        System.Windows.Forms.Keys.F12);
                    break;
                case 2:
                    AppHotKey.UnRegKey(Handle, DevTools);
                    break;
                case 786:
                    if (m.WParam.ToInt32() == DevTools)
                    {
                        ShowDevTools();
                    }

                    break;
            }
        }

        public ChromiumWebBrowser GetBrowser()
        {
            return _webBrowser;
        }

        /// <summary>
        /// Clearing PreventClose first stops OnClosing from cancelling. The flag stays cleared
        /// afterwards.
        /// </summary>
        public void Close(string cause, bool ignorePreventFlag = false)
        {
            if (ignorePreventFlag)
            {
                PreventClose = false;
            }

            // Stores the reason for closing in CloseCase so other code can read it after Close.
            CloseCase = cause;

            base.Close();
        }

        public void Close(bool ignorePreventFlag)
        {
            if (ignorePreventFlag)
            {
                PreventClose = false;
            }

            base.Close();
        }

        public string CloseCase { get; set; }

        public bool BlockPositionOutWorkArea { get; set; }
        public IntPtr BrowserHandle { get; set; }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
        }

        public void SetControlState(int flag, bool value)
        {
            // Calls Control's non-public SetState by reflection. If the method is not found, the
            // ?. makes this a silent no-op.
            typeof(System.Windows.Forms.Control)
                .GetMethod("SetState", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                ?.Invoke(this, new object[] { flag, value });
        }


        private void ShowDevTools()
        {
        }

        /// <summary>
        /// 在JS引擎初始化之前调用，以便于提前初始化一些JS对象
        /// </summary>
        public virtual void InitWhileWebViewIsPreInitialization(IDictionary<string, object> properties,
            List<JsbDescriptor> jsbList)
        {
            // Each bridge object is registered twice: asynchronously under its plain name, and
            // synchronously under the name plus "Sync".
            var jsBBridge = new JSBridge(this);
            _webBrowser.RegisterAsyncJsObject("JSBridge", jsBBridge);
            _webBrowser.RegisterJsObject("JSBridgeSync", jsBBridge);

            var examEngineWrapper = new ExamEngineWrapper(this);
            _webBrowser.RegisterAsyncJsObject("TEngine", examEngineWrapper);
            _webBrowser.RegisterJsObject("TEngineSync", examEngineWrapper);

            var eEngineWrapper = new EEngineWrapper(this);
            _webBrowser.RegisterAsyncJsObject("EEngine", eEngineWrapper);
            _webBrowser.RegisterJsObject("EEngineSync", eEngineWrapper);

            _webBrowser.RegisterJsObject("Pages", Pages.Instance);
            _webBrowser.RegisterJsObject("Host", new HostEnvironment(properties));

            _webBrowser.RegisterJsObject("UM", UserMgr.Instance);
            _webBrowser.RegisterJsObject("Share", Shareable.Instance);
            _webBrowser.RegisterAsyncJsObject("PaperUtil", PaperUtilExport.Instance);
            _webBrowser.RegisterJsObject("PaperUtilSync", PaperUtilExport.Instance);
            // A descriptor may set either flag or both. A descriptor named "Foo" with both flags
            // yields "Foo" as async and "FooSync" as sync; with neither flag it is skipped.
            if (jsbList != null)
            {
                foreach (var jsb in jsbList)
                {
                    if ((jsb.Type & JsbDescriptor.JsbType.ASync) != 0)
                    {
                        _webBrowser.RegisterAsyncJsObject(jsb.Name, jsb.Object);
                    }

                    if ((jsb.Type & JsbDescriptor.JsbType.Sync) != 0)
                    {
                        _webBrowser.RegisterJsObject(jsb.Name + "Sync", jsb.Object);
                    }
                }
            }
        }

        /// <summary>
        /// JS引擎初始化完成
        /// </summary>
        public virtual void InitWhileWebViewIsInitialized()
        {
            // Calls the browser's non-public OnSizeChanged by reflection so it recomputes its size
            // against the current form. If the method is absent, nothing happens.
            _webBrowser.GetType().GetMethod("OnSizeChanged",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                ?.Invoke(_webBrowser, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// 数据加载完成
        /// </summary>
        public virtual void InitWhileWebContextReady()
        {
            // Shows the form by setting Opacity to 1, forces a repaint, and calls the page's
            // onWebContextReady if it exists.
            void Run()
            {
                Opacity = 1;
                RedrawBrowser();
                GetBrowser().ExecuteScriptAsync(
                    "if(typeof(onWebContextReady) === 'function'){onWebContextReady();}");
            }

            if (InvokeRequired)
            {
                // BeginInvoke queues Run on the UI thread without blocking the caller, unlike the
                // Invoke used by the centring helpers.
                BeginInvoke(new Action(Run));
            }
            else
            {
                Run();
            }
        }

        private void RedrawBrowser()
        {
            if (_webBrowser == null)
            {
                return;
            }

            try
            {
                // Resizes the browser child window one pixel taller and then back to its true
                // size. The change in size forces it to lay out and repaint. Any exception, such
                // as from a handle that no longer exists, is ignored.
                var handle = new HandleRef(this, _webBrowser.Handle);
                var browserHeight = _webBrowser.Height;
                NativeMessageUtil.SetWindowPos(handle, NativeMessageUtil.NullHandleRef,
                    0, 0, _webBrowser.Width, browserHeight + 1, SWP_SHOWWINDOW | SWP_NOZORDER);
                NativeMessageUtil.SetWindowPos(handle, NativeMessageUtil.NullHandleRef,
                    0, 0, _webBrowser.Width, browserHeight, SWP_SHOWWINDOW | SWP_NOZORDER);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Word and byte splitters. For example, LOWORD(0x12345678) is 0x5678 and HIWORD is 0x1234;
        /// LOWBYTE(0x1234) is 0x34 and HIGHBYTE is 0x12.
        /// </summary>
        public static ushort LOWORD(uint value)
        {
            return (ushort) (value & 0xFFFF);
        }

        public static ushort HIWORD(uint value)
        {
            return (ushort) (value >> 16);
        }

        public static byte LOWBYTE(ushort value)
        {
            return (byte) (value & 0xFF);
        }

        public static byte HIGHBYTE(ushort value)
        {
            return (byte) (value >> 8);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WebForm));
            this.SuspendLayout();
            // 
            // WebForm
            // 
            this.ClientSize = new System.Drawing.Size(274, 229);
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.Name = "WebForm";
            this.ResumeLayout(false);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Console.WriteLine(Url + " OnFormClosed " + IsCalledClosed);
            // Runs once: it removes the form from Browsers under the list lock and disposes the
            // timer, so a repeated event does not repeat the cleanup.
            if (!IsCalledFormClosed)
            {
                IsCalledFormClosed = true;
                lock (Browsers)
                {
                    Browsers.Remove(this);
                }

                _timer?.Dispose();

                base.OnFormClosed(e);
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            Console.WriteLine(Url + " OnClosed " + IsCalledClosed);
            // Guard flag ensures base OnClosed, and so the Closed event, runs at most once.
            if (!IsCalledClosed)
            {
                IsCalledClosed = true;
                base.OnClosed(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The browser is disposed after the form's own disposal. DisposeBrowser returns early
            // if it is already disposed, so a second Dispose call does not repeat the work.
            base.Dispose(disposing);
            DisposeBrowser();
        }

        private void DisposeBrowser()
        {
            if (_webBrowser == null || _webBrowser.IsDisposed)
            {
                return;
            }

            try
            {
                // Logs the instance hash before and after Dispose so the two log lines can be
                // paired; a failure is logged as a warning instead of propagating.
                logger.Info("Dispose web browser instance [" + _webBrowser.GetHashCode() + "]");
                _webBrowser?.Dispose();
                logger.Info("Web browser instance [" + _webBrowser.GetHashCode() + "] is disposed");
            }
            catch (Exception e)
            {
                logger.Warn(e);
            }
        }

        /// <summary>
        /// Uses the primary screen, not the screen holding the form. With a working-area right edge
        /// of 1920, a width of 400 and the default edge of 10, x is 1510 and y is the top plus 10.
        /// </summary>
        public void MoveToWorkingAreaRightTop(int edgeSpace = 10)
        {
            Rectangle bound = Screen.PrimaryScreen.WorkingArea;
            var x = bound.Right - Width - edgeSpace;
            var y = bound.Top + edgeSpace;
            Location = new Point(x, y);
        }

        public void Redraw()
        {
            RedrawBrowser();
        }

        /// <summary>
        /// Returns a new list, which is empty when nothing matches. Because string == is used, a
        /// null windowName matches forms whose WindowName is null.
        /// </summary>
        public static List<WebForm> FindByName(string windowName)
        {
            var list = new List<WebForm>();
            foreach (var browser in Browsers)
            {
                if (browser == null) continue;
                if (browser.WindowName == windowName) list.Add(browser);
            }

            return list;
        }

        public class FrameLoadHandler : ILoadHandler
        {
            /// <summary>
            /// The form argument is not stored; the handler only injects scripts into frames.
            /// </summary>
            public FrameLoadHandler(WebForm webForm)
            {
            }


            public void OnLoadingStateChange(IWebBrowser browserControl,
                LoadingStateChangedEventArgs loadingStateChangedArgs)
            {
            }

            public void OnFrameLoadStart(IWebBrowser browserControl, FrameLoadStartEventArgs frameLoadStartArgs)
            {
                // Frame load start and end run the two preload steps, each skipping about:blank
                // frames.
                InitWhileFramePreLoad(frameLoadStartArgs.Frame);
            }

            public void OnFrameLoadEnd(IWebBrowser browserControl, FrameLoadEndEventArgs frameLoadEndArgs)
            {
                InitWhileFrameLoaded(frameLoadEndArgs.Frame);
            }

            public void OnLoadError(IWebBrowser browserControl, LoadErrorEventArgs loadErrorArgs)
            {
            }

            public void InitWhileFramePreLoad(IFrame frame)
            {
                try
                {
                    if (frame.Url == "about:blank")
                    {
                        return;
                    }

                    var script = LoadPreLoadJavascript("Predefine.js");
                    frame.EvaluateScriptAsync(script, "about:blank", 1);
                }
                catch (Exception e)
                {
                }
            }

            /// <summary>
            /// Reads a script resource from the Resource\Preload folder through ResourceMgr and
            /// returns its whole text.
            /// </summary>
            private string LoadPreLoadJavascript(string name)
            {
                return new System.IO.StreamReader(
                        ResourceMgr.Instance().GetResource("\\Resource\\Preload\\" + name))
                    .ReadToEnd();
            }

            private void InitWhileFrameLoaded(IFrame frame)
            {
                try
                {
                    if (frame.Url == "about:blank")
                    {
                        return;
                    }

                    // Common.js runs after the frame finishes loading, so it can use the finished
                    // page and the definitions from Predefine.js.
                    var script = LoadPreLoadJavascript("Common.js");
                    frame.ExecuteJavaScriptAsync(script, "about:blank", 1);
                }
                catch (Exception e)
                {
                }
            }
        }

        public class DisplayHandler : IDisplayHandler
        {
            private readonly ILog Log = LogManager.GetLogger(typeof(DisplayHandler));

            // ReSharper disable once InconsistentNaming
            private WebForm mOwner;

            public DisplayHandler(WebForm webForm)
            {
                mOwner = webForm;
            }

            public void OnAddressChanged(IWebBrowser browserControl, AddressChangedEventArgs addressChangedArgs)
            {
            }

            public void OnTitleChanged(IWebBrowser browserControl, TitleChangedEventArgs titleChangedArgs)
            {
            }

            public void OnFaviconUrlChange(IWebBrowser browserControl, IBrowser browser, IList<string> urls)
            {
            }

            public void OnFullscreenModeChange(IWebBrowser browserControl, IBrowser browser, bool fullscreen)
            {
                // CEF raises this event off the UI thread, so the full-screen switch is marshalled
                // with the blocking Invoke.
                mOwner.Invoke(new Action(() =>
                {
                    if (fullscreen)
                    {
                        mOwner.EnterFullScreen();
                    }
                    else
                    {
                        mOwner.ExitFullScreen();
                    }
                }));
            }

            /// <summary>
            /// Returns true, which tells CEF the tooltip is handled here, so no tooltip appears.
            /// </summary>
            public bool OnTooltipChanged(IWebBrowser browserControl, string text)
            {
                return true;
            }

            public void OnStatusMessage(IWebBrowser browserControl, StatusMessageEventArgs statusMessageArgs)
            {
            }

            public bool OnConsoleMessage(IWebBrowser browserControl, ConsoleMessageEventArgs consoleMessageArgs)
            {
                // Page console output goes to the debug log only when debug logging is on.
                // Returning false leaves CEF's own console handling in place.
                if (Log.IsDebugEnabled)
                {
                    Log.Debug(string.Format("{0} : {1} {2}", consoleMessageArgs.Source, consoleMessageArgs.Line,
                        consoleMessageArgs.Message));
                }

                return false;
            }

            public bool OnAutoResize(IWebBrowser chromiumWebBrowser, IBrowser browser, CefSharp.Structs.Size newSize)
            {
                return true;
            }

            public void OnLoadingProgressChange(IWebBrowser chromiumWebBrowser, IBrowser browser, double progress)
            {
            }

            public bool OnTooltipChanged(IWebBrowser chromiumWebBrowser, ref string text)
            {
                return true;
            }
        }

        private class RefererResourceHandler : DefaultRequestHandler
        {
            public override CefReturnValue OnBeforeResourceLoad(IWebBrowser browserControl, IBrowser browser,
                IFrame frame, IRequest request, IRequestCallback callback)
            {
                if (frame.IsMain || frame.Url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)
                                 || frame.Url.Contains("exambucket.oss") || frame.Url.Contains("examhost"))
                {
                    request.SetReferrer("https://oss.examhost.example", ReferrerPolicy.Default);
                }

                return base.OnBeforeResourceLoad(browserControl, browser, frame, request, callback);
            }
        }

        // ReSharper disable once InconsistentNaming
        public class ResourceFactory : IResourceHandlerFactory
        {
            /// <summary>
            /// Always true, so CEF asks this factory about every request.
            /// </summary>
            public bool HasHandlers { get; } = true;

            public IResourceHandler GetResourceHandler(IWebBrowser browserControl, IBrowser browser, IFrame frame,
                IRequest request)
            {
                if (request.Url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    return new ResourceHandler(browserControl, browser, frame, new Request(request));
                }

                return null;
            }
        }

        public class ResourceHandler : CefSharp.ResourceHandler
        {
            private readonly ILog _logger = LogManager.GetLogger(typeof(CefSharp.ResourceHandler));
            private readonly IRequest _request;
            private readonly IWebBrowser _browserControl;
            private readonly IBrowser _browser;
            private readonly IFrame _frame;

            /// <summary>
            /// The MIME type starts as text/html; GetResponse replaces it based on the file
            /// extension.
            /// </summary>
            public ResourceHandler(IWebBrowser browserControl, IBrowser browser,
                IFrame frame, IRequest request) : base("text/html", null)
            {
                _browserControl = browserControl;
                _browser = browser;
                _frame = frame;
                _request = request;
            }

            public override Stream GetResponse(IResponse response, out long responseLength, out string redirectUrl)
            {
                try
                {
                    // Success status is set first and replaced by 404 in the catch block if any
                    // step below fails.
                    response.StatusCode = 200;
                    response.StatusText = "OK";

                    var u = new Uri(_request.Url);
                    // The path is unescaped before the query is cut off, so an escaped "?" inside
                    // the path also ends it.
                    var pathAndQuery = Uri.UnescapeDataString(u.PathAndQuery);
                    if (pathAndQuery.Contains("?"))
                    {
                        pathAndQuery = pathAndQuery.Substring(0, pathAndQuery.IndexOf("?", StringComparison.Ordinal));
                    }

                    // Drops as many leading characters as StartupPath has, so it relies on the URL
                    // path beginning with the startup folder. A shorter path throws and ends in
                    // 404.
                    var name = pathAndQuery.Substring(System.Windows.Forms.Application.StartupPath.Length);

                    var result = ResourceMgr.Instance().GetResource(name);

                    if (result == null)
                    {
                        throw new Exception("Resource [" + name + "] Not Found ！");
                    }

                    // The extension is taken with its dot, such as ".js". If the name has no dot,
                    // null is passed to GetMimeType.
                    var lastIndexOf = name.LastIndexOf(".", StringComparison.Ordinal);
                    string mimeType = null;
                    if (lastIndexOf != -1)
                        mimeType = name.Substring(lastIndexOf);

                    MimeType = GetMimeType(mimeType);

                    // The response length is the full stream length, which assumes the stream
                    // supports Length.
                    responseLength = result.Length;

                    redirectUrl = null;

                    return result;
                }
                catch (Exception ex)
                {
                    // Any failure, including a missing resource, is logged and answered with 404.
                    // The exception message becomes the status text, and no stream is returned.
                    _logger.Warn(ex);
                    response.StatusCode = 404;
                    response.StatusText = ex.Message;
                    responseLength = 0;
                    redirectUrl = null;

                    return null;
                }
            }
        }

        public delegate void SendHandleMessageDelegate();
    }
}
