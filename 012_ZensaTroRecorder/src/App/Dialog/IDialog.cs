namespace ZensaTro.Recorder.App.Dialog
{
    /// <summary>
    /// A dialog that may be shown and closed from any thread.
    /// </summary>
    public interface IDialog
    {
        void Show();

        void Close();
    }
}
