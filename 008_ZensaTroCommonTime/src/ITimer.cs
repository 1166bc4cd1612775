/*
 * A named repeating timer that raises Tick once per interval after Start.
 */
using System;

namespace ZensaTro.Common.Time
{
    public interface ITimer
    {
        event Action Tick;

        string Name { get; }

        TimeSpan Interval { set; }

        void Start();

        void Stop();
    }
}
