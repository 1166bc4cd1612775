/*
 * Serves screen captures from an image resource: the constructor captures once, Update recaptures
 * into the same image, and Freeze makes Update do nothing until the next GetImage call clears it.
 */
using System.Drawing;

namespace ZensaTro.ScreenshotFetcher
{
    public class Screenshot : IScreenshot, IScreenshotService
    {
        private readonly IResource<Image> imageResource;
        private bool ignoreUpdate;

        public Screenshot(IResource<Image> imageResource)
        {
            this.imageResource = imageResource;
            this.imageResource.UpdateResource();
        }

        public Image GetImage()
        {
            // Hands off the filled image; the resource swaps in a blank one, which is captured
            // into before updates resume.
            imageResource.NewResourceInstance(out Image image);
            ProceedAllowingUpdate();  
            return image;
        }

        public void Update()
        {
            if (ignoreUpdate)
            {
                return;
            }

            imageResource.UpdateResource();
        }

        public void Freeze()
        {
            ignoreUpdate = true;
        }

        private void ProceedAllowingUpdate()
        {
            imageResource.UpdateResource();
            ignoreUpdate = false;
        }
    }
}
