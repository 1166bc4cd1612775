/*
 * Checks how Screenshot's Freeze and Update decide which capture GetImage returns. A fake screen
 * counts its copies and paints each one with its number, so the red value of one pixel tells which
 * copy an image is.
 */
using System.Drawing;
using ZensaTro.DeviceInput.Interface;
using ZensaTro.ScreenshotFetcher;
using Xunit;

namespace ZensaTro.Tests
{
    public class ScreenshotTests
    {
        /// <summary>
        /// Paints each copy with its number in the red channel.
        /// </summary>
        private class CountingScreen : IScreenSytem
        {
            /// <summary>
            /// Starts at 0, so the first copy is painted with red 1.
            /// </summary>
            private int copies;

            public int ScreenWidth => 4;
            public int ScreenHeight => 3;

            public void CopyScreenToImage(Image image)
            {
                copies++;
                using (var graphics = Graphics.FromImage(image))
                    graphics.Clear(Color.FromArgb(copies, 0, 0));
            }
        }

        /// <summary>
        /// The red channel of the top-left pixel gives the copy number back; the test expects
        /// GetImage to hand out a Bitmap.
        /// </summary>
        private static int CopyNumber(Image image) => ((Bitmap)image).GetPixel(0, 0).R;

        [Fact]
        public void FreezeHoldsTheCaptureUntilTheNextGetImage()
        {
            var screenshot = new Screenshot(new ScreenshotResource(new CountingScreen()));
            // The first read shows copy 1.
            Assert.Equal(1, CopyNumber(screenshot.GetImage()));

            screenshot.Freeze();
            screenshot.Update();
            // After Freeze, the Update's copy 2 is what the next GetImage returns.
            Assert.Equal(2, CopyNumber(screenshot.GetImage()));

            screenshot.Update();
            // 4 rather than 3: one more copy is taken between the two reads besides the one this
            // Update shows.
            Assert.Equal(4, CopyNumber(screenshot.GetImage()));
        }
    }
}
