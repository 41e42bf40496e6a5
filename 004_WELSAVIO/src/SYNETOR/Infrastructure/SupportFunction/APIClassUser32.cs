/*
 * Brings a window to the front: through user32 on Windows NT platforms, and through Windows Forms
 * elsewhere.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SYNETOR.Infrastructure.SupportFunction
{
    public static class APIClassUser32
    {
        /// <summary>
        /// Without user32 (Mono outside Windows) the window is activated through Windows Forms.
        /// </summary>
        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                return NativeSetForegroundWindow(hWnd);
            }

            // Only a Form of this process can be found by its handle; any other handle returns
            // false.
            if (!(Control.FromHandle(hWnd) is Form form)) return false;
            // BeginInvoke queues Activate on the form's UI thread, so true is returned before the
            // activation happens.
            form.BeginInvoke(new Action(form.Activate));
            return true;
        }

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool NativeSetForegroundWindow(IntPtr hWnd);
    }
}
