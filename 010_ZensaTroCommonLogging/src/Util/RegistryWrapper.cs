using Microsoft.Win32;

namespace ZensaTro.Common.Logging.Util
{
	/// <summary>
	/// Reads one registry value; a missing key or value reads as null.
	/// </summary>
	internal class RegistryWrapper
	{
		public object GetValue(RegistryHive hive, RegistryView view, string keyName, string valueName)
		{
			using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view))
			using (RegistryKey key = baseKey.OpenSubKey(keyName))
				return key?.GetValue(valueName);
		}
	}
}
