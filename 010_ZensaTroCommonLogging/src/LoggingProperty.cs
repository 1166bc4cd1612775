/*
 * An immutable key/value pair, copied into a telemetry event's properties.
 */
namespace ZensaTro.Common.Logging
{
    public class LoggingProperty
    {
        public LoggingProperty(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; }
        public string Value { get; }
    }
}
