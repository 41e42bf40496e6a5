using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WELSAVIO.Base.Form
{
    /// <summary>
    /// A window without the system frame, for a browser that draws the whole window. It reports
    /// maximize and restore with the bounds held before, keeps a full screen mode, and lets the
    /// edges resize the window while Resizable.
    /// </summary>
    public class BorderlessBrowserForm : System.Windows.Forms.Form
    {
        private const int WM_NCHITTEST = 0x84;
        private const int HTLEFT = 10, HTRIGHT = 11, HTTOP = 12, HTTOPLEFT = 13, HTTOPRIGHT = 14;
        private const int HTBOTTOM = 15, HTBOTTOMLEFT = 16, HTBOTTOMRIGHT = 17;
        private const int ResizeBorder = 6;

        private FormWindowState _lastState = FormWindowState.Normal;
        private Rectangle _normalBounds;
        private FormWindowState _stateBeforeFullScreen;

        public BorderlessBrowserForm()
        {
            FormBorderStyle = FormBorderStyle.None;
        }

        public bool IsFullScreenMode { get; private set; }

        public bool Resizable { get; set; } = true;

        protected virtual void OnWindowMaximized(Rectangle before)
        {
        }

        protected virtual void OnWindowRestore2Normal(Rectangle before)
        {
        }

        /// <summary>
        /// Full screen is a maximized window over the whole screen; the window state held before
        /// comes back with ExitFullScreen.
        /// </summary>
        public void EnterFullScreen()
        {
            if (IsFullScreenMode) return;
            IsFullScreenMode = true;
            _stateBeforeFullScreen = WindowState;
            if (WindowState == FormWindowState.Maximized)
            {
                OnWindowMaximized(Rectangle.Empty);
            }
            else
            {
                WindowState = FormWindowState.Maximized;
            }
        }

        public void ExitFullScreen()
        {
            if (!IsFullScreenMode) return;
            IsFullScreenMode = false;
            if (_stateBeforeFullScreen == FormWindowState.Maximized)
            {
                OnWindowMaximized(Rectangle.Empty);
            }
            else
            {
                WindowState = _stateBeforeFullScreen;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Minimizing is no change of its own: coming back from it counts from the state before.
            var state = WindowState;
            if (state == FormWindowState.Minimized) return;
            if (state == _lastState)
            {
                if (state == FormWindowState.Normal) _normalBounds = Bounds;
                return;
            }

            var before = _normalBounds;
            _lastState = state;
            if (state == FormWindowState.Maximized)
            {
                OnWindowMaximized(before);
            }
            else
            {
                OnWindowRestore2Normal(before);
            }
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            if (WindowState == FormWindowState.Normal && _lastState == FormWindowState.Normal) _normalBounds = Bounds;
        }

        /// <summary>
        /// The frame part (HTLEFT ... HTBOTTOMRIGHT) under a screen point near an edge of a
        /// resizable normal window, else 0.
        /// </summary>
        internal int EdgeHitTest(Point screenPoint)
        {
            if (!Resizable || WindowState != FormWindowState.Normal) return 0;
            var p = PointToClient(screenPoint);
            bool left = p.X < ResizeBorder, right = p.X >= ClientSize.Width - ResizeBorder;
            bool top = p.Y < ResizeBorder, bottom = p.Y >= ClientSize.Height - ResizeBorder;
            if (top) return left ? HTTOPLEFT : right ? HTTOPRIGHT : HTTOP;
            if (bottom) return left ? HTBOTTOMLEFT : right ? HTBOTTOMRIGHT : HTBOTTOM;
            return left ? HTLEFT : right ? HTRIGHT : 0;
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_NCHITTEST)
            {
                var edge = EdgeHitTest(new Point(m.LParam.ToInt32()));
                if (edge != 0) m.Result = (IntPtr) edge;
            }
        }

        /// <summary>
        /// dwmapi exists only on Windows Vista and later; elsewhere pfEnabled is left as given.
        /// </summary>
        protected static int DwmIsCompositionEnabled(ref int pfEnabled)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT || Environment.OSVersion.Version.Major < 6)
            {
                return 0;
            }

            return NativeDwmIsCompositionEnabled(ref pfEnabled);
        }

        [DllImport("dwmapi.dll", EntryPoint = "DwmIsCompositionEnabled")]
        private static extern int NativeDwmIsCompositionEnabled(ref int pfEnabled);
    }
}
