/*
 * Signals adding a step whose order an existing step already holds.
 */
namespace ZensaTro.Recorder
{
    using System;

    public class StepOrderAlreadyInStoreException : Exception
    {
        public StepOrderAlreadyInStoreException()
        {
        }
    }
}
