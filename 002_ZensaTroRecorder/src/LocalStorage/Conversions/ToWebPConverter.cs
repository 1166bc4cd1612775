/*
 * Re-encodes a System.Drawing image as WebP at 70% quality through SkiaSharp, first shrinking it
 * proportionally when either side exceeds 3000 pixels. The image is saved as PNG into memory,
 * decoded into an SKBitmap, resized if needed and encoded, and the report carries the scale used
 * so callers can adjust coordinates.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using SkiaSharp;

namespace ZensaTro.Recorder.LocalStorage.Conversions
{
    public class ToWebPConverter
    {
        private const int QualityPercent = 70;
        private const int MaxDimensionPixels = 3000;

        public ImageConversionReport Convert(Image image)
        {
            // A null image yields an empty byte array and no scale.
            if (image == null)
                return new ImageConversionReport(new byte[0], null);

            using (var imgStream = new MemoryStream())
            {
                image.Save(imgStream, ImageFormat.Png);
                // Without rewinding, decoding would start at the end of the freshly written
                // stream.
                imgStream.Seek(0, SeekOrigin.Begin);
                using (var inputBitmap = SKBitmap.Decode(imgStream))
                {
                    var scale = DetermineScale(inputBitmap);
                    using (var resized = ResizeIfNecessary(inputBitmap, scale))
                    {
                        // ResizeIfNecessary returns null when no scale applies, so the original
                        // bitmap is encoded; disposing a null resized bitmap does nothing.
                        using (SKData output = (resized ?? inputBitmap).Encode(SKEncodedImageFormat.Webp,
                            QualityPercent))
                        {
                            return new ImageConversionReport(output.ToArray(), scale);
                        }
                    }
                }
            }
        }

        private static Scale DetermineScale(SKBitmap bitmap)
        {
            if (bitmap.Width <= MaxDimensionPixels && bitmap.Height <= MaxDimensionPixels)
                return null;

            // The smaller factor keeps both sides within the limit: 6000x4000 gives 0.5 and 0.75,
            // so 0.5 yields 3000x2000.
            var maxScaleFactorForWidth = MaxDimensionPixels / (double)bitmap.Width;
            var maxScaleFactorForHeight = MaxDimensionPixels / (double)bitmap.Height;
            return new Scale(Math.Min(maxScaleFactorForWidth, maxScaleFactorForHeight));
        }

        private static SKBitmap ResizeIfNecessary(SKBitmap bitmap, Scale scale)
        {
            if (scale == null)
                return null;

            var width = (int)(bitmap.Width * scale.Factor);
            var height = (int)(bitmap.Height * scale.Factor);
            var imageInfo = new SKImageInfo(width, height);
            return bitmap.Resize(imageInfo, new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.None));
        }
    }
}
