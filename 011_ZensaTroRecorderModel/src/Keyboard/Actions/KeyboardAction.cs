using ZensaTro.Recorder.Model;

namespace ZensaTro.Recorder.Keyboard.Actions
{
    /// <summary>
    /// A press of one key, named as in KeyboardKeys, e.g. "A" or "Esc".
    /// </summary>
    public class KeyboardAction : IAction
    {
        public KeyboardAction(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
