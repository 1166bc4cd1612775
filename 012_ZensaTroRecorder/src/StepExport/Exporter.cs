/*
 * Start runs the whole export on the calling thread. It shows the dialog, opens the recording in
 * the store and posts a recording DTO with the step count. It then posts each step in turn, after
 * ConvertStep and ConvertAction turn it into DTOs with WebP images. Each Post blocks on the shared
 * HttpClient and throws on a non-success status, so any failure skips the remaining steps and the
 * delete, and the failure is logged with the recording id. On either path the dialog is closed and
 * the application stopped.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using ZensaTro.Common.DataTransfer.DTO.Recording;
using ZensaTro.Common.Logging;
using ZensaTro.Recorder.App.Dialog;
using ZensaTro.Recorder.Common;
using ZensaTro.Recorder.Keyboard.Actions;
using ZensaTro.Recorder.LocalStorage.Conversions;
using ZensaTro.Recorder.Model;
using ZensaTro.Recorder.Mouse;
using ZensaTro.Recorder.StepExport.Logging;

namespace ZensaTro.Recorder.StepExport
{
    /// <summary>
    /// Sends one staged recording and each of its steps to the recording server, then deletes it
    /// from the store; on a failure the recording stays staged.
    /// </summary>
    public class Exporter : IExporter
    {
        public const string UnhandledExceptionEvent = "UNHANDLED_EXCEPTION";

        /// <summary>
        /// Type names let the server read each action as its own DTO.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
            {TypeNameHandling = TypeNameHandling.Auto};

        /// <summary>
        /// Static, so every Exporter in the process sends through the same client.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        private readonly Guid recordingId;
        private readonly string serverUrl;
        private readonly IUploadStore store;
        private readonly IApplication application;
        private readonly IDialog dialog;
        private readonly ILog log;
        /// <summary>
        /// One converter per exporter, used for both images of every step.
        /// </summary>
        private readonly ToWebPConverter imageConverter = new ToWebPConverter();

        /// <summary>
        /// serverUrl ends with a slash, e.g. http://127.0.0.1:5080/.
        /// </summary>
        public Exporter(Guid recordingId, string serverUrl, IUploadStore store, IApplication application,
            IDialog dialog, ILog log)
        {
            this.recordingId = recordingId;
            this.serverUrl = serverUrl;
            this.store = store;
            this.application = application;
            this.dialog = dialog;
            this.log = log;
        }

        public void Start()
        {
            try
            {
                dialog.Show();
                store.OpenRecording(recordingId);
                var stepCount = store.Count();
                // Posted before any step, so each step that follows goes under a recording the
                // server has already been sent.
                Post("api/recordings", new RecordingCreateDto {RecordingId = recordingId, StepCount = stepCount});
                // Steps are fetched by position, so the staged orders must run from 0 to
                // stepCount-1; for example, a count of 3 sends orders 0, 1 and 2.
                for (var order = 0; order < stepCount; order++)
                    Post($"api/recordings/{recordingId}/steps", ConvertStep(store.GetStep(order)));

                // Reached only when every post succeeded; an exception above skips it and leaves
                // the recording staged.
                store.DeleteRecording(recordingId);
            }
            catch (Exception e)
            {
                // The caught exception is wrapped as the inner exception, and the recording id
                // goes along as an event argument.
                log.LogEvent(UnhandledExceptionEvent, new UnhandledException(e.Message, e), recordingId);
            }
            finally
            {
                // Runs after success and failure alike, so the dialog is closed and Stop is called
                // on both paths.
                dialog.Close();
                application.Stop();
            }
        }

        private void Post(string relativeUrl, object dto)
        {
            var content = new StringContent(JsonConvert.SerializeObject(dto, Settings), Encoding.UTF8, "application/json");
            // Blocking with GetAwaiter().GetResult() keeps Start synchronous and lets a network
            // failure surface as its own exception rather than an AggregateException.
            using (var response = Client.PostAsync(serverUrl + relativeUrl, content).GetAwaiter().GetResult())
            {
                // Throws HttpRequestException on a non-success status, for example a 400 for a
                // body that fails validation, and this aborts the export.
                response.EnsureSuccessStatusCode();
            }
        }

        private StepCreateDto ConvertStep(Step step)
        {
            return new StepCreateDto
            {
                Order = step.Order,
                Actions = step.Actions.Select(ConvertAction).ToList(),
                TimeToAction = step.TimeToAction,
                TimeFromAction = step.TimeFromAction,
                InstructionImage = imageConverter.Convert(step.InstructionImage).Image,
                ValidationImage = imageConverter.Convert(step.ValidationImage).Image,
            };
        }

        /// <summary>
        /// Recursive for ModifiedAction: Ctrl with C becomes a ModifiedActionCreateDto with
        /// Modifier "ControlLeft" wrapping a KeyboardActionCreateDto with Key "C".
        /// </summary>
        private static ActionCreateDto ConvertAction(IAction action)
        {
            switch (action)
            {
                case MouseAction mouseAction:
                    return new MouseActionCreateDto {Button = mouseAction.Button, X = mouseAction.X, Y = mouseAction.Y};
                case KeyboardAction keyboardAction:
                    return new KeyboardActionCreateDto {Key = keyboardAction.Key};
                case ModifiedAction modifiedAction:
                    return new ModifiedActionCreateDto
                    {
                        Modifier = modifiedAction.Modifier.ToString(),
                        Action = ConvertAction(modifiedAction.Action),
                    };
                default:
                    // Any other IAction type stops the export of the whole recording.
                    throw new NotSupportedException($"No DTO for the action {action.GetType().Name}.");
            }
        }
    }
}
