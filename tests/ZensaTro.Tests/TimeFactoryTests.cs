/*
 * Checks the timers that TimeFactory makes: a duration timer that measures the time between
 * triggers, an egg timer that fires once per restart, and an interval timer that ticks as soon as
 * it starts.
 */
using System;
using System.Threading;
using ZensaTro.Common.Time;
using Xunit;

namespace ZensaTro.Tests
{
    public class TimeFactoryTests
    {
        [Fact]
        public void DurationTimerGivesZeroFirstThenTheTimeBetweenTriggers()
        {
            var timer = TimeFactory.Instance.CreateDurationTimer();
            // The first Trigger has no earlier trigger to measure from, so it gives zero.
            Assert.Equal(TimeSpan.Zero, timer.Trigger());
            Thread.Sleep(100);
            // The lower bound of 90 ms allows for sleep and clock granularity, and the upper bound
            // of 5 s allows for slow machines.
            Assert.InRange(timer.Trigger(), TimeSpan.FromMilliseconds(90), TimeSpan.FromSeconds(5));
        }

        [Fact]
        public void EggTimerElapsesOncePerRestart()
        {
            var timer = TimeFactory.Instance.CreateEggTimer(TimeSpan.FromMilliseconds(100));
            using (var elapsed = new SemaphoreSlim(0))
            {
                // Each Elapsed raise adds one count, so the waits below count firings.
                timer.Elapsed += () => elapsed.Release();

                timer.Restart();
                // Just after a restart the 100 ms have not yet passed.
                Assert.False(timer.HasElapsed);
                Assert.True(elapsed.Wait(TimeSpan.FromSeconds(10)));
                Assert.True(timer.HasElapsed);
                // No second firing within 500 ms shows that the timer fires only once until it is
                // restarted.
                Assert.False(elapsed.Wait(500));

                timer.Restart();
                // A restart arms the timer again.
                Assert.True(elapsed.Wait(TimeSpan.FromSeconds(10)));
            }
        }

        [Fact]
        public void IntervalTimerWithTickOnStartTicksAtOnce()
        {
            var timer = TimeFactory.Instance.CreateIntervalTimerWithTickOnStart("test");
            // With an interval of one hour, any tick within the 5 s wait must be the tick on
            // start.
            timer.Interval = TimeSpan.FromHours(1);
            using (var ticked = new ManualResetEventSlim())
            {
                timer.Tick += ticked.Set;
                timer.Start();
                Assert.True(ticked.Wait(TimeSpan.FromSeconds(5)));
                timer.Stop();
            }
        }
    }
}
