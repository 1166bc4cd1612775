/*
 * Reports the time elapsed since the previous call to Trigger.
 */
using System;

namespace ZensaTro.Common.Time
{
    public interface IDurationTimer
    {
        TimeSpan Trigger();
    }
}
