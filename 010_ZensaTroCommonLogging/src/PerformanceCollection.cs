/*
 * Wraps an Application Insights performance collector module. The constructor rejects a null key.
 * Counter paths are then added one by one, and Initialize must come last: it starts collection
 * with a new configuration built from the stored key, so counters added afterwards are not
 * requested.
 */
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.ApplicationInsights.Extensibility.PerfCounterCollector;
using System.Collections.Generic;

namespace ZensaTro.Common.Logging
{
	internal class PerformanceCollection
	{
		private readonly string instrumentationKey;
		private readonly PerformanceCollectorModule performanceCollector;
		readonly IList<PerformanceCounterCollectionRequest> defaultCounters;

		public PerformanceCollection(string instrumentationKey)
		{
			this.instrumentationKey = instrumentationKey ?? throw new System.ArgumentNullException(nameof(instrumentationKey));

			performanceCollector = new PerformanceCollectorModule();
			defaultCounters = performanceCollector.DefaultCounters;
		}

		public void AddPerformanceCounterRequest(string counter)
		{
			// The counter path is used as both the counter and its reported name.
			performanceCollector.Counters.Add(new PerformanceCounterCollectionRequest(counter, counter));
		}

		public void Initialize()
		{
			performanceCollector.Initialize(new TelemetryConfiguration(instrumentationKey));
		}
	}
}
