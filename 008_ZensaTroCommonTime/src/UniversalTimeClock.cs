/*
 * Clock that returns the system time in UTC, so readings do not shift with the local time zone.
 */
using System;

namespace ZensaTro.Common.Time
{
    public class UniversalTimeClock : IClock
    {
        public DateTime Now()
        {
            return DateTime.UtcNow;
        }
    }
}
