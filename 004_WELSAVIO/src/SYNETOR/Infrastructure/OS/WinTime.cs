using System;
using System.Runtime.InteropServices;

namespace SYNETOR.Infrastructure.OS
{
    public class WinTime
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct SYSTEMTIME
        {
            public ushort wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetLocalTime(ref SYSTEMTIME time);

        /// <summary>
        /// Sets the computer's clock to the given local time (needs administrator rights). Only
        /// Windows has this clock call; elsewhere the clock is left alone and false is returned.
        /// </summary>
        public static bool SetLocalTimeEx(DateTime time)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return false;
            var st = new SYSTEMTIME
            {
                wYear = (ushort) time.Year, wMonth = (ushort) time.Month, wDayOfWeek = (ushort) time.DayOfWeek,
                wDay = (ushort) time.Day, wHour = (ushort) time.Hour, wMinute = (ushort) time.Minute,
                wSecond = (ushort) time.Second, wMilliseconds = (ushort) time.Millisecond
            };
            return SetLocalTime(ref st);
        }
    }
}
