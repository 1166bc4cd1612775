/*
 * Sends custom events and exceptions to Application Insights through one TelemetryClient built in
 * the constructor, tagged with the OS version and entry assembly version. Each tracking call
 * flushes at once, and exceptions carry the string entries of their Data collection as properties.
 */
using System;
using System.Collections.Generic;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Extensibility;
using Telemetry.Boundary;

namespace Telemetry.External
{
    public class ApplicationInsightsClient : ITelemetryClient
    {
        private readonly TelemetryClient telemetryClient;

        public ApplicationInsightsClient(string instrumentationKey)
        {
            // The key is wrapped because the configuration takes a connection string, not the bare
            // key.
            var connectionString = $"InstrumentationKey={instrumentationKey}";

            var configuration = new TelemetryConfiguration
            {
                ConnectionString = connectionString
            };

            var client = new TelemetryClient(configuration);

            // With no entry assembly the component version becomes an empty string.
            var assemblyVersion = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version;
            client.Context.Device.OperatingSystem = Environment.OSVersion.ToString();
            client.Context.Component.Version = assemblyVersion?.ToString() ?? string.Empty;

            this.telemetryClient = client;
        }

        public void TrackCustomEvent(string customEventName, EventInfo eventInfo)
        {
            this.telemetryClient.TrackEvent(customEventName, eventInfo?.Properties);
            // Flushing after each call sends the item immediately instead of leaving it buffered.
            this.telemetryClient.Flush();
        }

        public void TrackException(Exception exception)
        {
            var exceptionProperties = CreateExceptionProperties(exception);

            this.telemetryClient.TrackException(exception, exceptionProperties);
            this.telemetryClient.Flush();
        }

        private static Dictionary<string, string> CreateExceptionProperties(Exception exception)
        {
            var properties = new Dictionary<string, string>(exception.Data.Count);
            foreach (var key in exception.Data.Keys)
            {
                var value = exception.Data[key];
                // Only string keys with string values are kept, so Data {"id": "7", "count": 5}
                // yields just id.
                if (!(key is string) || value == null || !(value is string))
                {
                    continue;
                }

                properties.Add((string)key, (string)value);
            }

            return properties;
        }
    }
}
