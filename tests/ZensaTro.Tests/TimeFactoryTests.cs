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
            Assert.Equal(TimeSpan.Zero, timer.Trigger());
            Thread.Sleep(100);
            Assert.InRange(timer.Trigger(), TimeSpan.FromMilliseconds(90), TimeSpan.FromSeconds(5));
        }

        [Fact]
        public void EggTimerElapsesOncePerRestart()
        {
            var timer = TimeFactory.Instance.CreateEggTimer(TimeSpan.FromMilliseconds(100));
            var elapsed = 0;
            timer.Elapsed += () => Interlocked.Increment(ref elapsed);

            timer.Restart();
            Assert.False(timer.HasElapsed);
            Thread.Sleep(500);
            Assert.True(timer.HasElapsed);
            Assert.Equal(1, elapsed);

            timer.Restart();
            Thread.Sleep(500);
            Assert.Equal(2, elapsed);
        }

        [Fact]
        public void IntervalTimerWithTickOnStartTicksAtOnce()
        {
            var timer = TimeFactory.Instance.CreateIntervalTimerWithTickOnStart("test");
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
