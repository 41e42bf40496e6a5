using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WELSAVIO.Base.Key
{
    /// <summary>
    /// System wide hot keys, sent to the window as WM_HOTKEY with their id. There are none
    /// without user32 (Mono outside Windows).
    /// </summary>
    public static class AppHotKey
    {
        [Flags]
        public enum KeyModifiers
        {
            Ctrl = 2
        }

        public static bool RegKey(IntPtr hWnd, int id, KeyModifiers modifiers, Keys key)
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && RegisterHotKey(hWnd, id, modifiers, key);
        }

        public static bool UnRegKey(IntPtr hWnd, int id)
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && UnregisterHotKey(hWnd, id);
        }

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, KeyModifiers modifiers, Keys key);

        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);
    }
}
