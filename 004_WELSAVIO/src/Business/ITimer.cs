/*
 * Defines the timer contract: a lifecycle state, a count direction, and an Elapsed callback run
 * when the final time is reached, plus start, pause, resume, stop and access to the remaining
 * duration.
 */
namespace WELSAVIO.Business {
    //!定时器Timer的状态
    public enum TimerState {
        Idle,       // 初始化时默认值
        Running,    // 用户调用start方法后
        Paused,     // 用户调用暂停时
        Destroyed,  // 既未运行，也未暂停，处于销毁状态
    }

    //! 定时器类型
    public enum TimerType {
        Up,     // 正计时器，从 00:00:00 开始向大于00:00:00的方向计时
        Down    // 倒计时器，从 规定时间 开始向00:00:00方向计时
    }

    //! 当定时器执行到最终时间时回调该委托类型的函数
    public delegate void Elapsed(ITimer timer);

    //! 定时器接口
    public interface ITimer {
        //! 计时器计时完毕时的回调函数
        Elapsed Elapsed { get; set; }
        void StartTimer();
        void ResumeTimer();
        void PauseTimer();
        void StopTimer();
        ulong GetRemainDuration();
        TimerState GetState();
        /// <summary>
        /// The duration is unsigned, so a negative remaining time cannot be set.
        /// </summary>
        void SetRemainDuration(ulong remainDuration);
    }
}
