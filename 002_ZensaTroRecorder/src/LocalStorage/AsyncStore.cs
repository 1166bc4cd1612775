using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZensaTro.Recorder.Model;

namespace ZensaTro.Recorder.LocalStorage
{
    /// <summary>
    /// Forwards each Add on the thread pool, so delegate calls may run concurrently and in any
    /// order.
    /// </summary>
    public class AsyncStore : IRecorderStore
    {
        private readonly IRecorderStore delegateStore;
        private readonly List<Task> tasks = new List<Task>();

        public AsyncStore(IRecorderStore delegateStore)
        {
            this.delegateStore = delegateStore;
            this.delegateStore.OnStoreFailure += DelegateStore_OnStoreFailure;
        }

        public event Action<Exception> OnStoreFailure;

        private void DelegateStore_OnStoreFailure(Exception exception)
        {
            OnStoreFailure?.Invoke(exception);
        }

        public void OpenRecording(Guid recordingId)
        {
            delegateStore.OpenRecording(recordingId);
        }

        public void CloseRecording(Guid recordingId)
        {
            // Close waits for all pending adds so none reach the delegate after CloseRecording; a
            // failed add is still thrown, after the delegate is closed.
            try
            {
                WaitForAllStepsToFinish();
            }
            finally
            {
                delegateStore.CloseRecording(recordingId);
            }
        }

        public void Add(StepWrite step)
        {
            var task = Task.Run(() => { delegateStore.Add(step); });
            // The task list is not synchronised; Add and CloseRecording are expected on one
            // thread.
            tasks.Add(task);
        }

        private void WaitForAllStepsToFinish()
        {
            try
            {
                Task.WaitAll(tasks.ToArray());
            }
            finally
            {
                // Waited-for adds are forgotten, so a failed one is not thrown again by a later
                // close.
                tasks.Clear();
            }
        }
    }
}
