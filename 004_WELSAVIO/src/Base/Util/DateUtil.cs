/*
 * Converts between local DateTime values and millisecond Unix timestamps, using the 1970 epoch
 * expressed in local time.
 */
using System;

namespace WELSAVIO.Base.Util
{
    public class DateUtil
    {
        /// <summary>
        /// 将指定时间转化时间戳
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static long Timestamp(DateTime dateTime) {
            // The Unspecified epoch is treated as UTC and moved to local time. At UTC+8, start is
            // 1970-01-01 08:00, and Timestamp of 08:00:01 that day is 1000.
            var start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
           return (long)(dateTime - start).TotalMilliseconds;
        }
        /// <summary>
        /// 将指定时间戳转换为时间对象
        /// </summary>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        public static DateTime ToDateTime(long timestamp) {
            var start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            var span = new TimeSpan(timestamp * TimeSpan.TicksPerMillisecond);
            return start.Add(span);
        }
    }
}
