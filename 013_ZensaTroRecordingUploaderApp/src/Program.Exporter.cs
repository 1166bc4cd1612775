using System;
using ZensaTro.Recorder.App.Dialog;
using ZensaTro.Recorder.StepExport;

namespace ZensaTro.Recording.UploaderApp
{
	public partial class Program
	{
		/// <summary>
		/// args[0] is the recording id, args[1] the server URL ending with a slash.
		/// </summary>
		private static IExporter CreateExporter(string[] args)
		{
			var dialog = new UploadDialog();
			// Under Mono the constructor makes no window handle; made here, on the main thread,
			// it lets the exporter's thread show the dialog through this thread's message loop.
			var handle = dialog.Handle;
			log = CreateLogger();

			return new Exporter(Guid.Parse(args[0]), args[1], store, application, dialog, log);
		}
	}
}
