using System.Drawing;

namespace ZensaTro.DeviceInput.Interface
{
    /// <summary>
    /// The screen that screenshots are copied from.
    /// </summary>
    public interface IScreenSytem
    {
        int ScreenWidth { get; }
        int ScreenHeight { get; }

        void CopyScreenToImage(Image image);
    }
}
