/*
 * Supplies the current time, so callers can swap in another time source.
 */
using System;

namespace ZensaTro.Common.Time
{
    public interface IClock
    {
        DateTime Now();
    }
}
