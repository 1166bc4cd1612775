/*
 * Signals an attempt to add a null step to the store.
 */
namespace ZensaTro.Recorder
{
    using System;

    public class CannotAddNullStepToStoreException : Exception
    {
        public CannotAddNullStepToStoreException()
        {
        }
    }
}
