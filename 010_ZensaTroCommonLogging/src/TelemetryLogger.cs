/*
 * A telemetry-only ILog that writes neither to the event log nor to a debug file. The constructor
 * swallows any failure and leaves the client null; every send path then returns silently, with
 * TrackMetric skipped through a null check. Each event is built with either one "message" property
 * or a set of key/value pairs, sent, and flushed at once.
 */
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using ZensaTro.Common.Logging.Util;
using System;
using System.Reflection;

namespace ZensaTro.Common.Logging
{
	public partial class TelemetryLogger : ILog
	{
		#region Properties

		private TelemetryClient ApplicationInsightsClient { get; set; }

		#endregion

		#region Constructors

		public TelemetryLogger(string applicationInsightsKey)
		{
			try
			{
				ApplicationInsightsClient = new TelemetryClient(new TelemetryConfiguration(applicationInsightsKey));
				ApplicationInsightsClient.Context.Device.OperatingSystem = Environment.OSVersion.ToString();
				ApplicationInsightsClient.Context.Component.Version = Assembly.GetEntryAssembly()?.GetName().Version
					.ToString() ?? string.Empty;
			}
			catch
			{
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// The text becomes the event name, with an empty "message" property: "started" sends event
		/// "started" with message "".
		/// </summary>
		public void LogTelemetry(string message)
		{
			LogTelemetry(message, string.Empty);
		}

		public void LogTelemetry(Exception exception)
		{
			LogTelemetry("exception", exception.ToString());
		}

		/// <summary>
		/// A null message leaves out the "message" property entirely.
		/// </summary>
		public void LogTelemetry(string eventName, string message = null)
		{
			EventTelemetry telemetryEvent = BuildEventTelemetry(eventName, message);

			LogTelemetry(telemetryEvent);
		}

		/// <summary>
		/// Each LoggingProperty becomes one property on the event.
		/// </summary>
		public void LogTelemetry(string name, LoggingProperty[] values)
		{
			EventTelemetry telemetryEvent = BuildEventTelemetry(name, values);

			LogTelemetry(telemetryEvent);
		}

		public void LogTelemetryMetric(string name, double value)
		{
			var telemetryEvent = new MetricTelemetry(name, value);

			ApplicationInsightsClient?.TrackMetric(telemetryEvent);
		}

		#endregion

		#region Private methods

		private EventTelemetry BuildEventTelemetry(string eventName, string message)
		{
			var eventTelemetry = new EventTelemetry(eventName);

			if (message != null)
				eventTelemetry.Properties.Add("message", message);

			return eventTelemetry;
		}

		private EventTelemetry BuildEventTelemetry(string eventName, params LoggingProperty[] arguments)
		{
			var eventTelemetry = new EventTelemetry(eventName);

			foreach (LoggingProperty loggingProperty in arguments)
				eventTelemetry.Properties.Add(loggingProperty.Key, loggingProperty.Value);

			return eventTelemetry;
		}

		/// <summary>
		/// Flushing after each send pushes every event out right away.
		/// </summary>
		private void LogTelemetry(EventTelemetry telemetryEvent, Exception exception = null)
		{
			if (ApplicationInsightsClient == null)
				return;

			ApplicationInsightsClient.TrackEvent(telemetryEvent);

			if (exception != null)
				ApplicationInsightsClient.TrackException(exception);

			ApplicationInsightsClient.Flush();
		}

		#endregion
	}
}
