/*
 * Counts time in milliseconds with a Stopwatch, which runs only in the Running state, and a
 * threading Timer that calls Tick every second. One lock guards all state for both the public
 * calls and the Tick thread. StartTimer moves the state from Idle to Running, PauseTimer and
 * ResumeTimer switch between Running and Paused, and StopTimer sets Destroyed from any state.
 */
using System.Diagnostics;
using System.Threading;

namespace WELSAVIO.Business
{
    /// <summary>
    /// 本地计时器，时长单位为毫秒。运行中每秒回调一次 Elapsed，暂停期间不计时。倒计时到 0 时计时器先销毁再做最后一次回调，
    /// 所以回调中的暂停和恢复不会让它再次运行。
    /// </summary>
    public class LocalTimer : ITimer
    {
        private const int Interval = 1000;

        private readonly object _lock = new object();
        private readonly Stopwatch _watch = new Stopwatch();
        private readonly TimerType _type;
        private ulong _duration;
        private TimerState _state = TimerState.Idle;
        private Timer _timer;

        public LocalTimer(ulong duration, TimerType type)
        {
            _duration = duration;
            _type = type;
        }

        public Elapsed Elapsed { get; set; }

        public void StartTimer()
        {
            lock (_lock)
            {
                if (_state != TimerState.Idle) return;
                _state = TimerState.Running;
                _watch.Start();
                // The first tick comes one Interval after start; the Timer keeps firing while
                // paused, but Tick then returns without a callback.
                _timer = new Timer(Tick, null, Interval, Interval);
            }
        }

        public void ResumeTimer()
        {
            lock (_lock)
            {
                if (_state != TimerState.Paused) return;
                _state = TimerState.Running;
                _watch.Start();
            }
        }

        public void PauseTimer()
        {
            lock (_lock)
            {
                if (_state != TimerState.Running) return;
                _state = TimerState.Paused;
                _watch.Stop();
            }
        }

        public void StopTimer()
        {
            lock (_lock)
            {
                // No method leaves Destroyed, so a stopped timer cannot be started or resumed
                // again.
                _state = TimerState.Destroyed;
                _watch.Stop();
                _timer?.Dispose();
            }
        }

        /// <summary>
        /// 倒计时为剩余时长，正计时为已计时长
        /// </summary>
        public ulong GetRemainDuration()
        {
            lock (_lock)
            {
                var elapsed = (ulong) _watch.ElapsedMilliseconds;
                if (_type == TimerType.Up) return _duration + elapsed;
                // Clamped at 0 so an overrun cannot wrap the ulong: 5000 ms set with 6200 ms
                // measured gives 0.
                return _duration > elapsed ? _duration - elapsed : 0;
            }
        }

        public TimerState GetState()
        {
            lock (_lock)
            {
                return _state;
            }
        }

        public void SetRemainDuration(ulong remainDuration)
        {
            lock (_lock)
            {
                // The new value becomes the base and the measured time is dropped; the watch
                // restarts only when running, so a paused timer stays paused.
                _duration = remainDuration;
                _watch.Reset();
                if (_state == TimerState.Running) _watch.Start();
            }
        }

        private void Tick(object state)
        {
            lock (_lock)
            {
                if (_state != TimerState.Running) return;
                // GetRemainDuration and StopTimer take the same lock again, which works because
                // Monitor locks are reentrant.
                if (_type == TimerType.Down && GetRemainDuration() == 0) StopTimer();
            }

            // Called after the lock is released, so the lock is not held while the handler runs.
            Elapsed?.Invoke(this);
        }
    }
}
