using System;
using ZensaTro.Recorder.LocalStorageFramework;
using ZensaTro.Recorder.Model;

namespace ZensaTro.Recorder.LocalStorage
{
    /// <summary>
    /// OpenRecording must be called before Add or CloseRecording, which otherwise hit null writers.
    /// The IUploadStore OpenRecording must likewise come before Count or GetStep.
    /// </summary>
    public class DiskStore : IRecorderStore, IUploadStore
    {
        private readonly string path;
        private DeleteFromDisk deleteFromDisk;
        private IWriteToDisk writeToDisk;
        private ReadFromDisk readFromDisk;

        private DiskStore(string path)
        {
            this.path = path;
        }

        public event Action StepAdded;

        public event Action<Exception> OnStoreFailure;

        public static DiskStore New(string path)
        {
            return new DiskStore(path);
        }

        void IRecorderStore.OpenRecording(Guid recordingId)
        {
            deleteFromDisk = DeleteFromDisk.New(recordingId, path);
            // Opening a recording wipes all previous recordings under the same base path before
            // writing starts.
            deleteFromDisk.ClearRecordingsDirectory();
            writeToDisk = WriteToDisk.NewWebp(recordingId, path);
            writeToDisk.OnWriteFailed += WriteToDisk_OnWriteFailed;
        }

        /// <summary>
        /// Selects the recording to read; unlike the recorder's OpenRecording it wipes nothing.
        /// </summary>
        void IUploadStore.OpenRecording(Guid recordingId)
        {
            readFromDisk = ReadFromDisk.New(recordingId, path);
        }

        public int Count()
        {
            return readFromDisk.CountSteps();
        }

        public Step GetStep(int index)
        {
            return readFromDisk.ReadStep(index);
        }

        /// <summary>
        /// Removes the recording's step files, step_0 up to its step count.
        /// </summary>
        public void DeleteRecording(Guid recordingId)
        {
            var stepCount = ReadFromDisk.New(recordingId, path).CountSteps();
            var recording = DeleteFromDisk.New(recordingId, path);
            for (var order = 0; order < stepCount; order++)
                recording.DeleteStep(order);
        }

        /// <summary>
        /// The failed step is dropped; only the exception is passed on.
        /// </summary>
        private void WriteToDisk_OnWriteFailed(StepWrite arg1, Exception arg2)
        {
            OnStoreFailure?.Invoke(arg2);
        }

        public void CloseRecording(Guid recordingId)
        {
            writeToDisk.Done();
        }

        public void Add(StepWrite step)
        {
            writeToDisk.AddStep(step);
            // Raised when the step is queued, before it is actually written.
            StepAdded?.Invoke();
        }
    }
}
