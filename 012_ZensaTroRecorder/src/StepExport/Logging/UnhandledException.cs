/*
 * Exception type that only passes its message and inner exception to the base Exception.
 */
using System;

namespace ZensaTro.Recorder.StepExport.Logging
{
    public class UnhandledException : Exception
    {
        public UnhandledException(String message, Exception innerException) 
            : base(message, innerException)
        {
        }
    }
}
