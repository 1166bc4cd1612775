using Microsoft.ApplicationInsights.DataContracts;
using System;

namespace ZensaTro.Common.Logging
{
	/// <summary>
	/// With no event definitions, each event and debug message goes to telemetry under its own
	/// name.
	/// </summary>
	public partial class TelemetryLogger
	{
		#region Methods

		public void LogEvent(string eventName)
		{
			LogEvent(eventName, null, new object[0]);
		}

		public void LogEvent(string eventName, Exception exception)
		{
			LogEvent(eventName, exception, new object[0]);
		}

		public void LogEvent(string eventName, params object[] objects)
		{
			LogEvent(eventName, null, objects);
		}

		public void LogEvent(string eventName, Exception exception, params object[] objects)
		{
			LogTelemetry(new EventTelemetry(eventName), exception);
		}

		public void LogDebugMessage(string message)
		{
			LogTelemetry("debug", message);
		}

		#endregion
	}
}
