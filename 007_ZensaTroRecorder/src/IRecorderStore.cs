/*
 * Stores recorded steps for a recording opened and closed by Guid, reporting failures through an
 * event.
 */
namespace ZensaTro.Recorder
{
    using System;

    public interface IRecorderStore
    {
        // event
        event Action<Exception> OnStoreFailure;

        void OpenRecording(
            Guid recordingId);

        void CloseRecording(
            Guid recordingId);

        void Add(
            Model.StepWrite step);
    }
}
