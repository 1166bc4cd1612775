using ZensaTro.Common.Logging.Util;
using System;

namespace ZensaTro.Common.Logging
{
    /// <summary>
    /// Thin adapter that forwards every ILog call to one Logger, so event, debug and telemetry
    /// behaviour is decided entirely by that Logger; disposing it writes what the Logger still has
    /// queued.
    /// </summary>
    internal class Log : ILog, IDisposable
    {
        private readonly Logger logger;

        public Log(Logger logger)
        {
            this.logger = logger;
        }

        public void LogEvent(string eventName)
        {
            logger.LogEvent(eventName, null);
        }

        public void LogEvent(string eventName, Exception exception)
        {
            logger.LogEvent(eventName, exception);
        }

        /// <summary>
        /// Passes a null exception explicitly so the params array binds to the message arguments
        /// rather than being taken as the exception.
        /// </summary>
        public void LogEvent(string eventName, params object[] objects)
        {
            logger.LogEvent(eventName, null, objects);
        }

        public void LogEvent(string eventName, Exception exception, params object[] objects)
        {
            logger.LogEvent(eventName, exception, objects);
        }

        public void LogDebugMessage(string message)
        {
            logger.LogDebugMessage(message);
        }

        public void LogTelemetry(string message)
        {
            logger.LogTelemetry(message);
        }

        public void LogTelemetry(Exception exception)
        {
            logger.LogTelemetry(exception);
        }

        public void LogTelemetry(string name, LoggingProperty[] values)
        {
            logger.LogTelemetry(name, values);
        }

        public void LogTelemetryMetric(string name, double value)
        {
            logger.LogTelemetryMetric(name, value);
        }

        public void Dispose()
        {
            logger.Dispose();
        }
    }
}
