using ZensaTro.DeviceInput.Interface;

namespace ZensaTro.Recorder.Model
{
    /// <summary>
    /// An action done while a modifier key is held, e.g. Ctrl with C.
    /// </summary>
    public class ModifiedAction : IAction
    {
        public ModifiedAction(KeyboardKeys modifier, IAction action)
        {
            Modifier = modifier;
            Action = action;
        }

        public KeyboardKeys Modifier { get; }
        public IAction Action { get; }
    }
}
