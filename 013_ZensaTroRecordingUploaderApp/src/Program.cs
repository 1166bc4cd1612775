/*
 * Builds an exporter from the command-line arguments, runs it on its own thread, and then runs the
 * application on the main thread until it returns, after which the log is disposed.
 */
using System;
using System.Threading;
using ZensaTro.Common.Logging;
using ZensaTro.Recorder;
using ZensaTro.Recorder.Common;
using ZensaTro.Recorder.LocalStorage;
using ZensaTro.Recorder.StepExport;

namespace ZensaTro.Recording.UploaderApp
{
	public partial class Program
	{
		static IApplication application = new KeepAliveForm();
		/// <summary>
		/// Uploads are stored on disk under the user's local application data folder.
		/// </summary>
		static IUploadStore store = DiskStore.New(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
		private static IExporter exporter;
		/// <summary>
		/// The exporter's log, disposed once the message loop has returned so that its queued debug
		/// lines reach the file.
		/// </summary>
		private static ILog log;

		private static readonly string InstrumentationKey = "00000000-0000-0000-0000-000000000000";

		public static void Main(string[] args)
		{
			exporter = CreateExporter(args);

			// This is a foreground thread, so the process stays alive until exporter.Start
			// returns, even after the application has ended.
			new Thread(() =>
			{
				exporter.Start();
			}).Start();

			// This call blocks until the application's loop returns.
			application.Start();

			(log as IDisposable)?.Dispose();
		}

		private static ILog CreateLogger()
		{
			return LogFactory.Instance.CreateLog("ZensaTro.Recording.UploaderApp.log",
				Resources.Resources.ApplicationRegisteryKey,
				Resources.Resources.EventLogName,
				Resources.Resources.Events,
				InstrumentationKey,
				false);
		}
	}
}
