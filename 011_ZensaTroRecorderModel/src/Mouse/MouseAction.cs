using ZensaTro.Recorder.Model;

namespace ZensaTro.Recorder.Mouse
{
    /// <summary>
    /// A click of Button at X, Y in screen pixels.
    /// </summary>
    public class MouseAction : IAction
    {
        public MouseAction(int x, int y, string button)
        {
            X = x;
            Y = y;
            Button = button;
        }

        public int X { get; }
        public int Y { get; }
        public string Button { get; }
    }
}
