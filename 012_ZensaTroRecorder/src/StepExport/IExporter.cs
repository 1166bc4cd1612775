namespace ZensaTro.Recorder.StepExport
{
    /// <summary>
    /// Exports a recording; Start returns when the export has ended, sent or failed.
    /// </summary>
    public interface IExporter
    {
        void Start();
    }
}
