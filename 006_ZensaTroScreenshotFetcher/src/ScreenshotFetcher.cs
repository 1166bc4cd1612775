/*
 * Interfaces separating image retrieval from the refresh and freeze controls that Screenshot
 * implements.
 */
using System.Drawing;

namespace ZensaTro.ScreenshotFetcher
{
    public interface IScreenshot
    {
        Image GetImage();
    }

    public interface IScreenshotService
    {
        void Update();
        void Freeze();
    }
}
