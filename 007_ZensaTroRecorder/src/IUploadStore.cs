using ZensaTro.Recorder.Model;
using System;

namespace ZensaTro.Recorder
{
    /// <summary>
    /// Contract for the source an uploader reads steps from; GetStep and Count work on the
    /// recording opened by OpenRecording, so open one first.
    /// </summary>
    public interface IUploadStore
    {

        /// <summary>
        /// Gets a step.
        /// </summary>
        /// <returns>The step.</returns>
        /// <param name="index">The index.</param>
        Step GetStep(int index);

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <returns>The count.</returns>
        int Count();

        /// <summary>
        /// Opens the recording.
        /// </summary>
        /// <param name="recordingId">Recording identifier.</param>
        void OpenRecording(Guid recordingId);

        /// <summary>
        /// Deletes the recording.
        /// </summary>
        /// <param name="recordingId">Recording identifier.</param>
        void DeleteRecording(Guid recordingId);
    }
}
