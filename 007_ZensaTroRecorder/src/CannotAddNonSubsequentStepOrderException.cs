/*
 * Signals a step whose order is not exactly the next free position.
 */
namespace ZensaTro.Recorder
{
    using System;

    public class CannotAddNonSubsequentStepOrderException : Exception
    {
        public CannotAddNonSubsequentStepOrderException()
        {
        }
    }
}
