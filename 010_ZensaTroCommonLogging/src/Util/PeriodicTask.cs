using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaTro.Common.Logging.Util
{
	internal static class PeriodicTask
	{
		/// <summary>
		/// Runs the action on the thread pool every period until the token is cancelled.
		/// </summary>
		public static Task Run(Action action, int periodMilliseconds, CancellationToken cancellationToken)
		{
			return Task.Run(async () =>
			{
				while (!cancellationToken.IsCancellationRequested)
				{
					action();

					try
					{
						await Task.Delay(periodMilliseconds, cancellationToken);
					}
					catch (TaskCanceledException)
					{
						return;
					}
				}
			});
		}
	}
}
