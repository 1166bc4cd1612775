namespace ZensaTro.Recorder.Model
{
    /// <summary>
    /// One user action within a step: a mouse, keyboard or modified action.
    /// </summary>
    public interface IAction
    {
    }
}
