/*
 * Contract for step writing: queue steps, receive per-step failures, and finish with Done.
 */
using System;
using ZensaTro.Recorder.Model;

namespace ZensaTro.Recorder.LocalStorageFramework
{
    public interface IWriteToDisk
    {
        void AddStep(StepWrite step);

        event Action<StepWrite, Exception> OnWriteFailed;

        void Done();
    }
}
