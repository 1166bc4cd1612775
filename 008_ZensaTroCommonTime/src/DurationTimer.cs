/*
 * Measures the time between successive Trigger calls using an injected clock, and the first call
 * returns zero because no earlier reading exists.
 */
using System;

namespace ZensaTro.Common.Time
{
    internal class DurationTimer : IDurationTimer
    {
        private readonly IClock clock;
        private DateTime previous;

        public DurationTimer(IClock clock)
        {
            this.clock = clock;
        }

        public TimeSpan Trigger()
        {
            var now = this.clock.Now();
            TimeSpan result = default;
            // A default value means Trigger has not been called before.
            if (this.previous != default)
            {
                result = now - this.previous;
            }

            this.previous = now;
            return result;
        }
    }
}
