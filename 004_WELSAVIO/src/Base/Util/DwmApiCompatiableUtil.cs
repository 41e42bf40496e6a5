/*
 * Wraps the Desktop Window Manager calls in dwmapi.dll so callers can use them on any system. Each
 * CompatiableDwmApi method checks the OS first and calls Win7Dwm only where DWM exists; otherwise
 * it returns 0 and does nothing. Win7Dwm holds the raw P/Invoke declarations, and calling it
 * directly skips that check.
 */
using System;
using System.Runtime.InteropServices;

namespace WELSAVIO.Base.Util
{
    /// <summary>
    /// 窗体效果工具类
    /// </summary>
    public class CompatiableDwmApi
    {
        /// <summary>
        /// Values for the uCompositionAction argument of DwmEnableComposition.
        /// </summary>
        public const Int32 DWM_EC_ENABLECOMPOSITION = 1;
        public const Int32 DWM_EC_DISABLECOMPOSITION = 0;




        /// <summary>
        /// DWM exists on Windows from major version 6 on. Earlier systems and other platforms have no
        /// dwmapi.dll, and calling it there would throw.
        /// </summary>
        private static bool IsSupportDwm()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
        }

        public static int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS pMarInset)
        {
            if (IsSupportDwm())
            {
               return Win7Dwm.DwmExtendFrameIntoClientArea(hWnd, ref pMarInset);
            }

            // 0 is the HRESULT success value, so on unsupported systems the call reports success
            // while doing nothing.
            return 0;

        }


        public static int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize)
        {
            if (IsSupportDwm())
            {
                return Win7Dwm.DwmSetWindowAttribute(hwnd,attr,ref attrValue,attrSize);
            }

            return 0;
        }

        public static int DwmIsCompositionEnabled(ref int pfEnabled)
        {
            if (IsSupportDwm())
            {
                return Win7Dwm.DwmIsCompositionEnabled(ref pfEnabled);
            }

            // On unsupported systems pfEnabled is left as the caller set it, so a caller that
            // initialises it to 0 reads composition as off.
            return 0;
        }

        public static int DwmEnableComposition(UInt32 uCompositionAction)
        {
            if (IsSupportDwm())
            {
                return Win7Dwm.DwmEnableComposition(uCompositionAction);
            }

            return 0;
        }
    }

    public class Win7Dwm
    {
        [DllImport("dwmapi.dll")]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS pMarInset);

        [DllImport("dwmapi.dll")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);

        [DllImport("dwmapi.dll")]
        public static extern int DwmIsCompositionEnabled(ref int pfEnabled);

        [DllImport("dwmapi.dll")]
        public static extern int DwmEnableComposition(UInt32 uCompositionAction);
    }
}
