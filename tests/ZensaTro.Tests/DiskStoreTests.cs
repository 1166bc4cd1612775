/*
 * Exercises staging under StagingFolder's Root. Opening a recording clears earlier ones, and each
 * step is stored encrypted with wide images scaled down. A later DiskStore reads the steps back,
 * AsyncStore forwards adds, closes and failures, and LogToDisk writes one encrypted log per step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using SkiaSharp;
using ZensaTro.DeviceInput.Interface;
using ZensaTro.Recorder;
using ZensaTro.Recorder.Keyboard.Actions;
using ZensaTro.Recorder.LocalStorage;
using ZensaTro.Recorder.Model;
using ZensaTro.Recorder.Mouse;
using Xunit;

namespace ZensaTro.Tests
{
    public class DiskStoreTests : StagingFolder
    {
        [Fact]
        public void StagesAnEncryptedWebpStepScaledToAtMost3000Pixels()
        {
            // A folder from another recording, staged earlier, must be gone once OpenRecording
            // runs.
            var earlier = RecordingFolder(Guid.NewGuid());
            Directory.CreateDirectory(earlier);
            File.WriteAllText(Path.Combine(earlier, "step_0.txt"), "earlier");

            IRecorderStore store = DiskStore.New(Root);
            store.OpenRecording(RecordingId);
            Assert.False(Directory.Exists(earlier));

            var actions = new List<IAction> {new MouseAction(1600, 50, "Left"), new KeyboardAction("A")};
            store.Add(new StepWrite(0, actions, new Bitmap(3200, 100)));
            store.CloseRecording(RecordingId);

            // Each step is staged as step_<order>.txt in the recording's folder and encrypted with
            // the full file path as entropy, matching how ReadFromDisk decrypts it.
            var file = Path.Combine(RecordingFolder(RecordingId), "step_0.txt");
            var json = EncryptionHandler.New().Decrypt(File.ReadAllBytes(file), Encoding.UTF8.GetBytes(file));
            var model = JsonConvert.DeserializeObject<DiskStepModel>(Encoding.UTF8.GetString(json), Settings);

            var mouse = Assert.IsType<MouseAction>(model.Actions[0]);
            // Scaling 3200 pixels down to 3000 uses a factor of 0.9375: the mouse at (1600, 50)
            // becomes (1500, 46.875), truncated to 46, and the height of 100 becomes 93.
            Assert.Equal((1500, 46, "Left"), (mouse.X, mouse.Y, mouse.Button));
            Assert.Equal("A", Assert.IsType<KeyboardAction>(model.Actions[1]).Key);
            // The staged image is WebP; SkiaSharp decodes it to check its size.
            using (var image = SKBitmap.Decode(model.InstructionImage))
                Assert.Equal((3000, 93), (image.Width, image.Height));
        }

        [Fact]
        public void ReportsAStepWhoseOrderIsAlreadyStaged()
        {
            var store = DiskStore.New(Root);
            Exception failure = null;
            store.OnStoreFailure += e => failure = e;
            ((IRecorderStore)store).OpenRecording(RecordingId);
            store.Add(new StepWrite(0, new List<IAction>(), null));
            // The second add with order 0 finds its file already there; DiskStore reports a
            // FileLoadException through OnStoreFailure instead of throwing from Add.
            store.Add(new StepWrite(0, new List<IAction>(), null));
            store.CloseRecording(RecordingId);

            Assert.IsType<FileLoadException>(failure);
        }

        [Fact]
        public void ReadsBackTheStagedStepsOfTheOpenedRecording()
        {
            IRecorderStore recorder = DiskStore.New(Root);
            recorder.OpenRecording(RecordingId);
            var modified = new ModifiedAction(KeyboardKeys.ControlLeft, new KeyboardAction("C"));
            recorder.Add(new StepWrite(0, new List<IAction> {modified}, new Bitmap(40, 30)));
            recorder.Add(new StepWrite(1, new List<IAction>(), null));
            recorder.CloseRecording(RecordingId);

            // A second DiskStore, used as an IUploadStore, reads what the first one staged;
            // opening it this way leaves the recording in place.
            IUploadStore store = DiskStore.New(Root);
            store.OpenRecording(RecordingId);
            var step = store.GetStep(0);
            // The ModifiedAction comes back with its nested KeyboardAction, so each action keeps
            // its own type through the JSON.
            var action = Assert.IsType<ModifiedAction>(Assert.Single(step.Actions));

            Assert.Equal(2, store.Count());
            Assert.Equal((0, KeyboardKeys.ControlLeft), (step.Order, action.Modifier));
            Assert.Equal("C", Assert.IsType<KeyboardAction>(action.Action).Key);
            Assert.Equal(new Size(40, 30), step.InstructionImage.Size);
            // Step 1 was staged without an image, stored as empty bytes, and reads back as null.
            Assert.Null(store.GetStep(1).InstructionImage);
            // No file exists for order 2, so reading it throws instead of returning null.
            Assert.Throws<FileNotFoundException>(() => store.GetStep(2));
        }

        [Fact]
        public void AsyncStoreHandsEveryAddOnBeforeClosingAndPassesFailuresOn()
        {
            var store = new AsyncStore(DiskStore.New(Root));
            Exception failure = null;
            store.OnStoreFailure += e => failure = e;
            store.OpenRecording(RecordingId);
            for (var order = 0; order < 3; order++)
                store.Add(new StepWrite(order, new List<IAction>(), null));
            // A duplicate order 2 fails on AsyncStore's side but still reaches OnStoreFailure.
            store.Add(new StepWrite(2, new List<IAction>(), null));
            store.CloseRecording(RecordingId);

            // Closing waits for the queued adds, so all three files exist once it returns.
            Assert.Equal(3, Directory.GetFiles(RecordingFolder(RecordingId)).Length);
            Assert.IsType<FileLoadException>(failure);
        }

        [Fact]
        public void AsyncStoreClosesTheDelegateAfterAFailedAddAndThrowsItOnlyOnce()
        {
            var delegateStore = new ClosesCounted();
            var store = new AsyncStore(delegateStore);
            // The null step fails inside the delegate; the first close throws that failure wrapped
            // in an AggregateException.
            store.Add(null);
            var thrown = Assert.Throws<AggregateException>(() => store.CloseRecording(RecordingId));
            Assert.IsType<CannotAddNullStepToStoreException>(thrown.InnerException);

            store.Add(new StepWrite(0, new List<IAction>(), null));
            store.CloseRecording(RecordingId);

            // The second close does not throw it again, and both closes reach the delegate, so
            // Closed is 2 while only the one valid step is stored.
            Assert.Equal((2, 1), (delegateStore.Closed, delegateStore.Count()));
        }

        /// <summary>
        /// The in-memory Store, counting its closes.
        /// </summary>
        private class ClosesCounted : Store, IRecorderStore
        {
            /// <summary>
            /// Counts CloseRecording calls made through IRecorderStore, which land here.
            /// </summary>
            public int Closed;

            void IRecorderStore.CloseRecording(Guid recordingId) => Closed++;
        }

        [Fact]
        public void LogsAStepOnceEncryptedWithItsFolder()
        {
            var log = LogToDisk.New(Root);
            var model = new DiskStepModel(2, new List<IAction> {new KeyboardAction("Esc")}, new byte[] {1, 2});
            log.WriteLog(RecordingId, model);

            // The log goes under Root/…/Logs/<recordingId>/<order>, here order 2, as base64 text
            // of the encrypted JSON; the entropy is the folder path, not the file path.
            var folder = Path.Combine(Root, "productivityperformer", "Logs", RecordingId.ToString(), "2");
            var encrypted = Convert.FromBase64String(File.ReadAllText(Path.Combine(folder, "log.txt")));
            var json = EncryptionHandler.New().Decrypt(encrypted, Encoding.UTF8.GetBytes(folder));
            var read = JsonConvert.DeserializeObject<DiskStepModel>(Encoding.UTF8.GetString(json), Settings);

            Assert.Equal("Esc", Assert.IsType<KeyboardAction>(Assert.Single(read.Actions)).Key);
            // A second write for the same recording and order throws FileLoadException directly,
            // unlike DiskStore.Add, which reports it through OnStoreFailure.
            Assert.Throws<FileLoadException>(() => log.WriteLog(RecordingId, model));
        }
    }
}
