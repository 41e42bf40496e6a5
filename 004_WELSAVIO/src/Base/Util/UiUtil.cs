using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WELSAVIO.Base.Util
{
    public class UiUtil
    {
        private const int VERTRES = 10;
        private const int DESKTOPVERTRES = 117;

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int index);

        /// <summary>
        /// A length in pixels at 96 DPI, as many pixels at the DPI the control is shown with.
        /// </summary>
        public static int DpiSensitivePixel(Control control, int pixel)
        {
            using (var g = control.CreateGraphics())
            {
                return (int) Math.Round(pixel * g.DpiX / 96f);
            }
        }

        /// <summary>
        /// The default window size (1024 x 768 at 96 DPI) at the control's DPI, at most the working
        /// area of the control's screen.
        /// </summary>
        public static Size GetDeviceRelativeDefaultWindowSize(Control control)
        {
            var area = Screen.FromControl(control).WorkingArea;
            return new Size(Math.Min(DpiSensitivePixel(control, 1024), area.Width),
                Math.Min(DpiSensitivePixel(control, 768), area.Height));
        }

        /// <summary>
        /// The screen's scale (1.5 for 150%): its physical height against the height Windows reports
        /// to this program. Off Windows, the scale from the managed objects.
        /// </summary>
        public static double GetScaleFactor()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return GetScaleFactorFromManagedObject();
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                var hdc = g.GetHdc();
                try
                {
                    return (double) GetDeviceCaps(hdc, DESKTOPVERTRES) / GetDeviceCaps(hdc, VERTRES);
                }
                finally
                {
                    g.ReleaseHdc(hdc);
                }
            }
        }

        /// <summary>
        /// The screen's scale from its DPI as the drawing objects report it (96 DPI is 1).
        /// </summary>
        public static double GetScaleFactorFromManagedObject()
        {
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                return g.DpiX / 96d;
            }
        }
    }
}
