/*
 * Writes recorded steps to encrypted files through a background consumer. AddStep only enqueues; a
 * long-running task takes the steps in order, converts each through the IStepConverter, serializes
 * it to JSON, encrypts it with the file path as entropy and writes step_<order>.txt in
 * path/SelfGuide/Recordings/<recording id>. Done closes the queue and blocks until every queued
 * step is handled, and write failures surface only through OnWriteFailed, raised on the background
 * thread.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ZensaTro.Recorder.LocalStorage;
using ZensaTro.Recorder.LocalStorage.Conversions;
using ZensaTro.Recorder.Model;

namespace ZensaTro.Recorder.LocalStorageFramework
{
    public class WriteToDisk : IWriteToDisk
    {
        private static readonly EncryptionHandler encryptionHandler = EncryptionHandler.New();
        /// <summary>
        /// Auto type names, as LogToDisk writes them, let the IAction list be read back as its
        /// concrete types.
        /// </summary>
        internal static readonly JsonSerializer Serializer = JsonSerializer.CreateDefault(
            new JsonSerializerSettings {TypeNameHandling = TypeNameHandling.Auto});
        private readonly string basePath;

        /// <summary>
        /// Shared by the caller adding steps and the background task; after CompleteAdding, any
        /// further Add throws InvalidOperationException.
        /// </summary>
        private readonly BlockingCollection<StepWrite> queue = new BlockingCollection<StepWrite>();
        private readonly IStepConverter stepConverter;
        private readonly Task fileProcessTask;
        private static string innerPath = Path.Combine("SelfGuide", "Recordings");

        public WriteToDisk(Guid recordingId, string path, IStepConverter stepConverter)
        {
            this.stepConverter = stepConverter;
            // The folder is created before the consumer starts, so the first write finds its
            // directory.
            basePath = CreateFolder(recordingId, path);
            fileProcessTask = Task.Factory.StartNew(ProcessQueue, TaskCreationOptions.LongRunning);
        }

        public event Action<StepWrite, Exception> OnWriteFailed;

        public static WriteToDisk NewWebp(Guid recordingId, string path)
        {
            var stepConverter = new StepConverter();
            return new WriteToDisk(recordingId, path, stepConverter);
        }

        public void AddStep(StepWrite step)
        {
            queue.Add(step);
        }

        private void WriteStep(StepWrite step)
        {
            var filename = LocalStorage.LocalStorageConfig.GetFileName(step.Order);
            var path = Path.Combine(basePath, filename);
            // An existing file for the same order is refused; CreateNew below also fails if one
            // appears in between.
            if (File.Exists(path))
                throw new FileLoadException("File already exists.");

            using (var source = new MemoryStream())
            {
                SerializeToJson(source, step);
                // The full file path is the entropy, so reading the file back needs that same path
                // string.
                var encryptedBytes = Encrypt(source, path);
                using (var psFile = new FileStream(path, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                {
                    psFile.Write(encryptedBytes, 0, encryptedBytes.Length);
                }
            }
        }

        public void Done()
        {
            // CompleteAdding lets the consuming loop end after the remaining steps, and the wait
            // ensures every step is written or reported before Done returns.
            queue.CompleteAdding();
            fileProcessTask.Wait();
        }

        private static string CreateFolder(Guid recordingId, string path)
        {
            var recordingsPath = Path.Combine(path, innerPath, recordingId.ToString());
            Directory.CreateDirectory(recordingsPath);
            return recordingsPath;
        }

        private static byte[] Encrypt(MemoryStream data, string entropy)
        {
            // GetBuffer can be longer than the written data, so only the first Length bytes are
            // encrypted.
            return encryptionHandler.Encrypt(data.GetBuffer().AsSpan(0, (int)data.Length).ToArray(),
                Encoding.UTF8.GetBytes(entropy));
        }

        private void SerializeToJson(Stream output, StepWrite step)
        {
            var model = ConvertStep(step);
            // leaveOpen keeps the MemoryStream usable after the writer is disposed, and no byte
            // order mark is written.
            using (var streamWriter = new StreamWriter(output, new UTF8Encoding(false), 1024, true))
            {
                using (var jsonTextWriter = new JsonTextWriter(streamWriter))
                {
                    Serializer.Serialize(jsonTextWriter, model);
                    jsonTextWriter.Flush();
                }
            }
        }

        private DiskStepModel ConvertStep(StepWrite step)
        {
            var stepConverterReport = stepConverter.Convert(step);
            return new DiskStepModel(step.Order, stepConverterReport.StepActions, stepConverterReport.Image);
        }

        private void ProcessQueue()
        {
            try
            {
                foreach (var step in queue.GetConsumingEnumerable())
                    try
                    {
                        WriteStep(step);
                    }
                    catch (Exception e)
                    {
                        // A failing step is reported with that step, and the loop goes on with the
                        // next one.
                        OnWriteFailed?.Invoke(step, e);
                    }
            }
            catch (Exception e)
            {
                // Failures outside a single write, such as in the enumeration, are reported with a
                // null step and end processing.
                OnWriteFailed?.Invoke(null, e);
            }
        }
    }
}
