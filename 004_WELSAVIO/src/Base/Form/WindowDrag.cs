using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;

namespace WELSAVIO.Base.Form
{
    /// <summary>
    /// Keeps on the window the part of the page marked to drag it (-webkit-app-region: drag),
    /// less the parts marked no-drag.
    /// </summary>
    public class WindowBorderlessDragHandler : IDragHandler
    {
        private readonly WebForm _webForm;

        public WindowBorderlessDragHandler(WebForm webForm)
        {
            _webForm = webForm;
        }

        public void OnDraggableRegionsChanged(IWebBrowser browserControl, IBrowser browser, IList<DraggableRegion> regions)
        {
            var region = new Region(Rectangle.Empty);
            foreach (var r in regions)
            {
                var rect = new Rectangle(r.X, r.Y, r.Width, r.Height);
                if (r.Draggable) region.Union(rect);
                else region.Exclude(rect);
            }

            _webForm.DraggableRegion = region;
        }
    }

    /// <summary>
    /// Turns a left press in the browser into the system's own move of the window when it falls
    /// in the draggable part of the page, or into a resize when it falls on an edge.
    /// </summary>
    public class WindowDragHandler
    {
        private const int WM_LBUTTONDOWN = 0x201;
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HTCAPTION = 2;

        private readonly WebForm _webForm;
        private readonly ChromiumWebBrowser _browser;

        public WindowDragHandler(WebForm webForm, ChromiumWebBrowser browser)
        {
            _webForm = webForm;
            _browser = browser;
        }

        /// <summary>
        /// Returns true when the message is handled and must not reach the browser.
        /// </summary>
        public bool OnWndProc(ref Message m)
        {
            if (m.Msg != WM_LBUTTONDOWN) return false;
            var point = new Point(m.LParam.ToInt32());
            var hit = _webForm.EdgeHitTest(_browser.PointToScreen(point));
            if (hit == 0 && _webForm.DraggableRegion != null && _webForm.DraggableRegion.IsVisible(point)) hit = HTCAPTION;
            if (hit == 0) return false;

            ReleaseCapture();
            SendMessage(_webForm.Handle, WM_NCLBUTTONDOWN, (IntPtr) hit, IntPtr.Zero);
            return true;
        }

        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }

    /// <summary>
    /// Chromium takes the mouse in a native child window of its own; its messages are passed to a
    /// WindowDragHandler first.
    /// </summary>
    public class ChromeWidgetMessageInterceptor : NativeWindow
    {
        private const string RenderWidgetClass = "Chrome_RenderWidgetHostHWND";
        private const int WM_NCDESTROY = 0x82;

        // A NativeWindow is held only weakly by its handle, so the interceptors are kept here
        // until their window is destroyed.
        private static readonly List<ChromeWidgetMessageInterceptor> Interceptors = new List<ChromeWidgetMessageInterceptor>();

        private readonly WindowDragHandler _handler;

        private ChromeWidgetMessageInterceptor(IntPtr widget, WindowDragHandler handler)
        {
            _handler = handler;
            AssignHandle(widget);
            Interceptors.Add(this);
        }

        /// <summary>
        /// The widget window shows up a little after the browser is initialized, so it is looked
        /// for during a few seconds. Only Chromium on Windows has one.
        /// </summary>
        public static void SetupLoop(WebForm webForm, ChromiumWebBrowser browser, WindowDragHandler handler)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            var browserHandle = browser.Handle;
            Task.Run(() =>
            {
                for (var i = 0; i < 100 && !browser.IsDisposed; i++)
                {
                    var widget = FindChildWindow(browserHandle, RenderWidgetClass);
                    if (widget != IntPtr.Zero)
                    {
                        webForm.BeginInvoke(new Action(() => new ChromeWidgetMessageInterceptor(widget, handler)));
                        return;
                    }

                    Thread.Sleep(50);
                }
            });
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_NCDESTROY) Interceptors.Remove(this);
            if (!_handler.OnWndProc(ref m)) base.WndProc(ref m);
        }

        private static IntPtr FindChildWindow(IntPtr parent, string className)
        {
            var found = IntPtr.Zero;
            var name = new StringBuilder(256);
            EnumChildWindows(parent, (hWnd, lParam) =>
            {
                name.Clear();
                GetClassName(hWnd, name, name.Capacity);
                if (name.ToString() != className) return true;
                found = hWnd;
                return false;
            }, IntPtr.Zero);
            return found;
        }

        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc callback, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder className, int maxCount);
    }
}
