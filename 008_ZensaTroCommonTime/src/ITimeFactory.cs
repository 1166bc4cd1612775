/*
 * Creates clocks, repeating timers, one-shot egg timers and duration timers, so consumers depend
 * only on these interfaces and not on concrete classes.
 */
using System;

namespace ZensaTro.Common.Time
{
    public interface ITimeFactory
    {
        IClock CreateUtcClock();

        ITimer CreateIntervalTimer(string name);

        ITimer CreateIntervalTimerWithTickOnStart(string name);

        IEggTimer CreateEggTimer(TimeSpan interval, string name = null);

        IEggTimer CreateEggTimer(string name = null);

        IDurationTimer CreateDurationTimer();
    }
}
