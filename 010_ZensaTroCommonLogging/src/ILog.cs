/*
 * Declares the logging calls that callers make: named events with an optional exception and
 * arguments, debug messages, and telemetry given as a message, an exception, named properties or a
 * metric.
 */
using System;

namespace ZensaTro.Common.Logging
{
	/// <summary>
	/// Logs named events, debug messages and telemetry.
	/// </summary>
	public interface ILog
	{
		void LogEvent(string eventName);

		void LogEvent(string eventName, Exception exception);

		void LogEvent(string eventName, params object[] objects);

		void LogEvent(string eventName, Exception exception, params object[] objects);

		void LogDebugMessage(string message);

		void LogTelemetry(string message);

		void LogTelemetry(Exception exception);

		void LogTelemetry(string name, LoggingProperty[] values);

		void LogTelemetryMetric(string name, double value);
	}
}
