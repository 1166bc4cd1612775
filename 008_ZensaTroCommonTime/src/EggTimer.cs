/*
 * Turns a repeating ITimer into a one-shot countdown: Restart arms the underlying timer, and its
 * first Tick stops it and raises Elapsed once.
 */
using System;

namespace ZensaTro.Common.Time
{
    internal class EggTimer : IEggTimer
    {
        private readonly ITimer timer;
        /// <summary>
        /// Starts false, so HasElapsed reads true on a fresh instance before any Restart.
        /// </summary>
        private bool timerIsRunning;
        private TimeSpan interval;

        public EggTimer(ITimer timer)
        {
            this.timer = timer;
            this.timer.Tick += this.Stop;
        }

        public event Action Elapsed;

        public bool HasElapsed
        {
            get { return !this.timerIsRunning; }
        }

        public TimeSpan Interval
        {
            get => this.interval;
            set { this.interval = value; }
        }

        public void Restart(TimeSpan interval)
        {
            this.Interval = interval;
            this.Restart();
        }

        public void Restart()
        {
            // Stopping first lets a new interval take effect even while a countdown is still
            // pending.
            this.timer.Stop();
            this.timer.Interval = this.Interval;
            this.timerIsRunning = true;
            this.timer.Start();
        }

        private void Stop()
        {
            if (this.timerIsRunning)
            {
                this.timer.Stop();
                this.timerIsRunning = false;
                this.Elapsed?.Invoke();
            }
        }
    }
}
