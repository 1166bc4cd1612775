using System;

namespace ZensaTro.Common.Logging
{
	/// <summary>
	/// The calls that Log forwards to its logger.
	/// </summary>
	internal interface ILogger
	{
		void LogEvent(string eventName, Exception exception, params object[] msgArgs);

		void LogDebugMessage(string message, string severity, int eventId, bool excludeLog);

		void LogTelemetry(string eventName, string message);

		void LogTelemetry(Exception exception);

		void LogTelemetry(string name, LoggingProperty[] values);

		void LogTelemetryMetric(string name, double value);
	}
}
