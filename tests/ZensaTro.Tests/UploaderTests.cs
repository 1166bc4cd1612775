/*
 * Tests the recording upload from end to end and through Exporter. StageRecording writes a
 * two-step recording with DiskStore under Root. RunUploader starts the built program under mono
 * with its data and temp folders pointed at Root, while an HttpListener on a free loopback port
 * records each POST. In the failure tests no one listens on the port, so the upload fails; one
 * test calls Exporter directly with a fake that records calls, and the other sets the program's
 * registry debug value and reads its debug file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Microsoft.Win32;
using Newtonsoft.Json;
using SkiaSharp;
using ZensaTro.Common.DataTransfer.DTO.Recording;
using ZensaTro.Common.Logging;
using ZensaTro.DeviceInput.Interface;
using ZensaTro.Recorder;
using ZensaTro.Recorder.App.Dialog;
using ZensaTro.Recorder.Common;
using ZensaTro.Recorder.Keyboard.Actions;
using ZensaTro.Recorder.LocalStorage;
using ZensaTro.Recorder.Model;
using ZensaTro.Recorder.Mouse;
using ZensaTro.Recorder.StepExport;
using ZensaTro.Recorder.StepExport.Logging;
using ZensaTro.Recording.UploaderApp;
using Xunit;

namespace ZensaTro.Tests
{
    public class UploaderTests : StagingFolder
    {
        private static string FreeServerUrl()
        {
            // Port 0 lets the system pick a free port; the listener is stopped right away, so the
            // port stays free for the test's HttpListener or for a failing connection.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return $"http://127.0.0.1:{port}/";
        }

        private void StageRecording()
        {
            // DiskStore under Root stages files where RecordingFolder looks for them.
            IRecorderStore store = DiskStore.New(Root);
            store.OpenRecording(RecordingId);
            // Step 0 has a mouse click, Control+C and a 40 by 30 image, so the test can check each
            // kind of action and the size of the image.
            store.Add(new StepWrite(0, new List<IAction>
            {
                new MouseAction(10, 20, "Left"),
                new ModifiedAction(KeyboardKeys.ControlLeft, new KeyboardAction("C")),
            }, new Bitmap(40, 30)));
            // Step 1 has no image, which checks how a missing image is sent.
            store.Add(new StepWrite(1, new List<IAction> {new KeyboardAction("Esc")}, null));
            // The recording is closed before any upload, as the uploader reads a finished
            // recording.
            store.CloseRecording(RecordingId);
        }

        /// <summary>
        /// Runs the built program on the staged recording until it exits. It reads the local
        /// application data folder, which Mono takes from XDG_DATA_HOME, and writes its debug file
        /// to the temp folder, from TMPDIR. CodeBase is the built program, not the test run's
        /// shadow copy.
        /// </summary>
        private void RunUploader(string url)
        {
            var program = new Uri(typeof(Program).Assembly.CodeBase).LocalPath;
            // The program path is quoted in case it has spaces; the arguments are the recording id
            // and the server URL.
            var start = new ProcessStartInfo("mono", $"\"{program}\" {RecordingId} {url}") {UseShellExecute = false};
            start.EnvironmentVariables["XDG_DATA_HOME"] = Root;
            start.EnvironmentVariables["TMPDIR"] = Root;
            using (var uploader = Process.Start(start))
                Assert.True(uploader.WaitForExit(60000));
        }

        [Fact]
        public void TheProgramUploadsAStagedRecordingAndDeletesIt()
        {
            StageRecording();
            var url = FreeServerUrl();
            // The listener task adds entries while this thread reads them afterwards, so a
            // concurrent queue is used.
            var posts = new ConcurrentQueue<(string Path, string Body)>();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                Task.Factory.StartNew(() =>
                {
                    // The loop has no exit of its own; it ends when the disposed listener makes
                    // GetContext throw inside the task.
                    while (true)
                    {
                        var context = listener.GetContext();
                        using (var reader = new StreamReader(context.Request.InputStream))
                            posts.Enqueue((context.Request.Url.AbsolutePath, reader.ReadToEnd()));
                        // Every POST gets 201 Created, whatever its path.
                        context.Response.StatusCode = 201;
                        context.Response.Close();
                    }
                }, TaskCreationOptions.LongRunning);

                RunUploader(url);
            }

            var stepsPath = $"/api/recordings/{RecordingId}/steps";
            // One POST creates the recording, then one POST follows for each step, in order.
            Assert.Equal(new[] {"/api/recordings", stepsPath, stepsPath}, posts.Select(p => p.Path));
            var recording = JsonConvert.DeserializeObject<RecordingCreateDto>(posts.First().Body);
            // StepCount must match the two staged steps.
            Assert.Equal((RecordingId, 2), (recording.RecordingId, recording.StepCount));

            // The settings read the type names back, so each action comes out as its concrete DTO
            // type.
            var steps = posts.Skip(1).Select(p => JsonConvert.DeserializeObject<StepCreateDto>(p.Body, Settings)).ToList();
            var mouse = Assert.IsType<MouseActionCreateDto>(steps[0].Actions[0]);
            var modified = Assert.IsType<ModifiedActionCreateDto>(steps[0].Actions[1]);
            Assert.Equal((10, 20, "Left"), (mouse.X, mouse.Y, mouse.Button));
            // The modifier key travels as its enum name.
            Assert.Equal(("ControlLeft", "C"), (modified.Modifier, Assert.IsType<KeyboardActionCreateDto>(modified.Action).Key));
            // Decoding with SkiaSharp checks that the bitmap survives encoding with its size
            // intact.
            using (var image = SKBitmap.Decode(steps[0].InstructionImage))
                Assert.Equal((40, 30), (image.Width, image.Height));
            Assert.Equal((1, "Esc"), (steps[1].Order, Assert.IsType<KeyboardActionCreateDto>(Assert.Single(steps[1].Actions)).Key));
            // A step staged without an image is expected to be sent with an empty image, not a
            // null one.
            Assert.Empty(steps[1].InstructionImage);

            // After a successful upload the staged files are gone, though the folder itself
            // remains.
            Assert.Empty(Directory.GetFiles(RecordingFolder(RecordingId)));
        }

        /// <summary>
        /// Records what the exporter does with its dialog, application and log.
        /// </summary>
        private class Recorder : IDialog, IApplication, ILog
        {
            /// <summary>
            /// The order of the calls is what the test asserts, so one list holds the calls of all
            /// three roles.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Holds the exception of the last logged event only.
            /// </summary>
            public Exception LoggedException;

            public void Show() => Calls.Add("Show");
            public void Close() => Calls.Add("Close");
            public void Start() => Calls.Add("Start");
            public void Stop() => Calls.Add("Stop");

            public void LogEvent(string eventName, Exception exception, params object[] objects)
            {
                Calls.Add(eventName);
                LoggedException = exception;
            }

            /// <summary>
            /// Each overload ends in the full one, so every event adds its name whatever the call.
            /// </summary>
            public void LogEvent(string eventName) => LogEvent(eventName, null, new object[0]);
            public void LogEvent(string eventName, Exception exception) => LogEvent(eventName, exception, new object[0]);
            public void LogEvent(string eventName, params object[] objects) => LogEvent(eventName, null, objects);
            public void LogDebugMessage(string message) => Calls.Add(message);
            public void LogTelemetry(string message) => Calls.Add(message);
            public void LogTelemetry(Exception exception) => Calls.Add(exception.Message);
            public void LogTelemetry(string name, LoggingProperty[] values) => Calls.Add(name);
            public void LogTelemetryMetric(string name, double value) => Calls.Add(name);
        }

        [Fact]
        public void AFailedUploadIsLoggedWhileDialogAndApplicationClose()
        {
            StageRecording();
            var recorder = new Recorder();

            // The same fake is passed as dialog, application and log so that all calls land in one
            // list; no one listens at the URL, so the upload fails. Start returns only after the
            // whole run, since the check follows at once.
            new Exporter(RecordingId, FreeServerUrl(), DiskStore.New(Root), recorder, recorder, recorder).Start();

            // The error is logged while the dialog is still shown; the dialog closes and the
            // application stops afterwards.
            Assert.Equal(new[] {"Show", Exporter.UnhandledExceptionEvent, "Close", "Stop"}, recorder.Calls);
            // The logged exception wraps the HttpRequestException from the refused connection.
            var logged = Assert.IsType<UnhandledException>(recorder.LoggedException);
            Assert.IsType<HttpRequestException>(logged.InnerException);
        }

        [Fact]
        public void TheProgramWritesAFailedUploadToItsDebugFileAndLeavesTheRecordingStaged()
        {
            StageRecording();
            // The key the program itself reads, not a per-test key, so it is removed in finally
            // even if the run fails.
            const string uploaderKey = @"SOFTWARE\ZensaTro\RecordingUploader";
            using (var machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (var key = machine.CreateSubKey(uploaderKey))
                key.SetValue("debug", "1");
            try
            {
                RunUploader(FreeServerUrl());
            }
            finally
            {
                using (var machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                    machine.DeleteSubKeyTree(uploaderKey, false);
            }

            // TMPDIR points at Root, so the program's debug file lands there.
            var lines = File.ReadAllLines(Path.Combine(Root, "ZensaTro.Recording.UploaderApp.log"));
            // The failure is expected as an Error line with id 1000 that names the recording.
            Assert.Contains(lines, line => line.Contains(" - 1000 - Error - ") &&
                                           line.Contains($" - Uploading recording {RecordingId} failed: "));
            // A failed upload leaves the staged files; two are expected in the folder.
            Assert.Equal(2, Directory.GetFiles(RecordingFolder(RecordingId)).Length);
        }
    }
}
