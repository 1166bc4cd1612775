namespace ZensaTro.Common.Logging
{
	/// <summary>
	/// Creates logs: one over event definitions and a debug file, or one for telemetry alone.
	/// </summary>
	public interface ILogFactory
	{
		ILog CreateLog(string debugFile, string debugRegistryKey, string eventLogName, string eventXml, string applicationInsightsKey = null, bool eventLoggingEnabled = false);

		ILog CreateLog(string applicationInsightsKey);
	}
}
