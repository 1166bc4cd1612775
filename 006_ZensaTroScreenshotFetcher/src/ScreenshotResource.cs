/*
 * Holds one screen-sized bitmap that captures are written into in place; handing it out swaps in a
 * new blank bitmap, so the caller keeps the old image while later captures go to the new one.
 */
using ZensaTro.DeviceInput.Interface;
using System.Drawing;

namespace ZensaTro.ScreenshotFetcher
{
    public class ScreenshotResource : IResource<Image>
    {
        private readonly IScreenSytem screenSystem;
        private Bitmap lastImage;
        /// <summary>
        /// Shared by both public methods so a capture never writes into a bitmap while it is being
        /// handed off.
        /// </summary>
        private readonly object lockObject = new object();

        public ScreenshotResource(IScreenSytem screenSystem)
        {
            this.screenSystem = screenSystem;
            InstantiateLastImage();
        }

        public void NewResourceInstance(out Image oldInstance)
        {
            lock (lockObject)
            {
                oldInstance = lastImage;
                InstantiateLastImage();
            }
        }

        public void UpdateResource()
        {
            lock (lockObject)
            {
                screenSystem.CopyScreenToImage(lastImage);
            }
        }

        private void InstantiateLastImage()
        {
            lastImage = new Bitmap(screenSystem.ScreenWidth, screenSystem.ScreenHeight);
        }
    }
}
