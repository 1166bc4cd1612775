using System.Threading;

namespace ZensaTro.Common.Logging.Util
{
	/// <summary>
	/// Copies that Logger hands out of its fields.
	/// </summary>
	internal static class CopyExtensions
	{
		public static string Copy(this string value)
		{
			return string.Copy(value);
		}

		/// <summary>
		/// A mutex is shared, not copied: the same mutex is returned.
		/// </summary>
		public static Mutex Copy(this Mutex mutex)
		{
			return mutex;
		}
	}
}
