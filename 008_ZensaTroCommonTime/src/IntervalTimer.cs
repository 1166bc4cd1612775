/*
 * Wraps System.Threading.Timer as an ITimer that repeats at the set interval and can fire
 * immediately on Start.
 */
using System;
using System.Threading;

namespace ZensaTro.Common.Time
{
    internal class IntervalTimer : ITimer
    {
        private readonly Timer timer;
        private readonly bool tickOnStart;
        private readonly string name;
        private TimeSpan interval;

        public IntervalTimer(string name, bool tickOnStart)
        {
            this.name = name;
            this.tickOnStart = tickOnStart;
            // A due time and period of -1 create the timer disabled, and the callback raises Tick
            // on a thread-pool thread.
            this.timer = new Timer(_ => this.Tick?.Invoke(), null, -1, -1);
        }

        public event Action Tick;

        public string Name => this.name;

        public TimeSpan Interval
        {
            // The value is only stored and takes effect at the next Start.
            set { this.interval = value; }
        }

        public void Start()
        {
            var include = this.GetDueTime();
            this.timer.Change(include, this.interval);
        }

        public void Stop()
        {
            this.timer.Change(-1, -1);
        }

        private TimeSpan GetDueTime()
        {
            return this.tickOnStart ? TimeSpan.Zero : this.interval;
        }
    }
}
