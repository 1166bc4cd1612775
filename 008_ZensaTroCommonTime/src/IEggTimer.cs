/*
 * A restartable one-shot countdown that raises Elapsed when its interval runs out.
 */
using System;

namespace ZensaTro.Common.Time
{
    public interface IEggTimer
    {
        event Action Elapsed;

        bool HasElapsed { get; }
        TimeSpan Interval { set; get; }

        void Restart();

        void Restart(TimeSpan interval);
    }
}
