/*
 * Default ITimeFactory that builds each object fresh: egg timers wrap their own interval timer
 * without tick on start, and duration timers read UTC time from a new UniversalTimeClock.
 */
using System;

namespace ZensaTro.Common.Time
{
    public class TimeFactory : ITimeFactory
    {
        public IClock CreateUtcClock()
        {
            return new UniversalTimeClock();
        }

        public IDurationTimer CreateDurationTimer()
        {
            return new DurationTimer(this.CreateUtcClock());
        }

        public IEggTimer CreateEggTimer(TimeSpan interval, string name = null)
        {
            var result = this.CreateEggTimer(name);
            // The interval stays on the egg timer and is passed to the interval timer only when
            // Restart is called.
            result.Interval = interval;

            return result;
        }

        public IEggTimer CreateEggTimer(string name = null)
        {
            // A null name becomes "IntervalTimer", so every interval timer made here carries a
            // name.
            var intervalTimer = this.CreateIntervalTimer(name ?? "IntervalTimer");
            return this.CreateEggTimer(intervalTimer);
        }

        public ITimer CreateIntervalTimer(string name)
        {
            return CreateIntervalTimer(name, false);
        }

        public ITimer CreateIntervalTimerWithTickOnStart(string name)
        {
            return CreateIntervalTimer(name, true);
        }

        private IEggTimer CreateEggTimer(ITimer timer)
        {
            return new EggTimer(timer);
        }

        private ITimer CreateIntervalTimer(string name, bool tickOnStart)
        {
            return new IntervalTimer(name, tickOnStart);
        }

        /// <summary>
        /// Shared instance, created by the static initializer.
        /// </summary>
        public static ITimeFactory Instance { get; } = new TimeFactory();
    }
}
