using System.Collections.Generic;
using Microsoft.ApplicationInsights.Extensibility;

namespace ZensaTro.Common.Logging
{
	/// <summary>
	/// Class: LogFactory
	/// Implements: ILogFactory
	/// Use: Used to create as instance of the configured logger that can be used to log events in the Backbone application
	/// </summary>
	public class LogFactory : ILogFactory
	{
		#region Properties

		/// <summary>
		/// Singleton instance of the class LogFactory.
		/// </summary>
		public static ILogFactory Instance { get; } = new LogFactory();

		#endregion

		/// <summary>
		/// There is no need to construct an instance of this class, use the Instance property.
		/// </summary>
		private LogFactory()
		{
		}

		#region Public methods

		/// <summary>
		/// Creates a new ILogger instance given the parameters
		/// </summary>
		/// <param name="debugFile">debugFile defines the file where debug messages are written if debugging is enabled</param>
		/// <param name="debugRegistryKey">debugRegistryKey defines the registry key to read the debug setting from</param>
		/// <param name="eventLogName">eventLogName defines the name of the log that events are written into</param>
		/// <param name="eventXml">eventXml defines the Xml containing event definitions</param>
		/// <param name="applicationInsightsKey">applicationInsightsKey defines the key to use for telemetry logging</param>
		public ILog CreateLog(string debugFile, string debugRegistryKey, string eventLogName, string eventXml, string applicationInsightsKey = null, bool eventLoggingEnabled = false)
		{
			// Flush period and file debug mode are left at their defaults: 1000 ms and
			// registry-controlled.
			var logger = new Logger(debugFile, debugRegistryKey, eventLogName, eventXml, applicationInsightsKey: applicationInsightsKey, eventLoggingEnabled: eventLoggingEnabled);

			// Performance counters are collected only if telemetry is enabled;
			// SetPerformanceCounterCollection still does nothing when the key is null.
			if (logger.TelemetryEnabled)
				InstantiateTelemetry(applicationInsightsKey);

			return new Log(logger);
		}

		public ILog CreateLog(string applicationInsightsKey)
		{
			// Each CreateLog call starts another collector module, so calling it repeatedly starts
			// more collection.
			InstantiateTelemetry(applicationInsightsKey);

			return new TelemetryLogger(applicationInsightsKey);
		}

		#endregion

		void InstantiateTelemetry(string instrumentationKey)
		{
			// "??APP_WIN32_PROC??" is a placeholder the Application Insights collector replaces
			// with the current process instance name.
			var counters = new List<string>
			{
				@"\Memory\Available Bytes",
				@"\Processor(_Total)\% Processor Time",
				@"\Process(??APP_WIN32_PROC??)\% Processor Time",
				@"\Process(??APP_WIN32_PROC??)\Private Bytes"
			};

			SetPerformanceCounterCollection(instrumentationKey, counters);
		}

		void SetPerformanceCounterCollection(string instrumentationKey, IEnumerable<string> requests)
		{
			// Without a key there is nowhere to send counters, so collection is not started.
			if (instrumentationKey == null)
				return;

			var collector = new PerformanceCollection(instrumentationKey);

			foreach (string request in requests)
				collector.AddPerformanceCounterRequest(request);

			collector.Initialize();
		}
	}
}
