/*
 * Signals that no stored step has the requested order; the message names it.
 */
namespace ZensaTro.Recorder
{
    using System;

    public class StepNotFoundInStoreException : Exception
    {
        public StepNotFoundInStoreException(int order)
            : base($"Step {order}")
        {
        }
    }
}
