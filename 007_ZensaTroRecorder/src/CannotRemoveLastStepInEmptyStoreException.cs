/*
 * Signals removal of the last step when the store holds none.
 */
namespace ZensaTro.Recorder
{
    using System;

    public class CannotRemoveLastStepInEmptyStoreException : Exception
    {
        public CannotRemoveLastStepInEmptyStoreException()
        {
        }
    }
}
