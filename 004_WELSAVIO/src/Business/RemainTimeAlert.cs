/*
 * Data carrier holding one alert threshold, in minutes of remaining time.
 */
namespace WELSAVIO.Business
{
    /// <summary>
    /// 剩余时间提醒：剩余时长（分钟）到此时提醒考生
    /// </summary>
    public class RemainTimeAlert
    {
        public int RemainDuration { get; set; }
    }
}
