/*
 * Places a window by its handle. On Windows this goes through user32's SetWindowPos; elsewhere the
 * Windows Forms control behind the handle is found and its bounds are set.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WELSAVIO.Base.Util
{
    public static class NativeMessageUtil
    {
        private const int SWP_NOSIZE = 1;
        private const int SWP_NOMOVE = 2;

        public static readonly HandleRef NullHandleRef = new HandleRef(null, IntPtr.Zero);

        /// <summary>
        /// Without user32 (Mono outside Windows) the window is placed through Windows Forms, keeping
        /// only the position and size parts of the flags.
        /// </summary>
        public static bool SetWindowPos(HandleRef hWnd, HandleRef hWndInsertAfter, int x, int y, int cx, int cy, int flags)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                return NativeSetWindowPos(hWnd, hWndInsertAfter, x, y, cx, cy, flags);
            }

            var control = Control.FromHandle(hWnd.Handle);
            // A handle with no Windows Forms control behind it cannot be placed here and reports
            // failure.
            if (control == null) return false;
            // Each flag bit that is clear keeps that part of the bounds. Flags 1 (SWP_NOSIZE)
            // gives Location only, so cx and cy are ignored; flags 0 gives Location and Size;
            // flags 3 gives None, and SetBounds changes nothing. The insert-after handle and any
            // other flag bits have no effect on this path.
            var specified = ((flags & SWP_NOMOVE) == 0 ? BoundsSpecified.Location : BoundsSpecified.None)
                            | ((flags & SWP_NOSIZE) == 0 ? BoundsSpecified.Size : BoundsSpecified.None);
            control.SetBounds(x, y, cx, cy, specified);
            return true;
        }

        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        private static extern bool NativeSetWindowPos(HandleRef hWnd, HandleRef hWndInsertAfter, int x, int y, int cx,
            int cy, int flags);
    }
}
