/*
 * Carries the result of an image conversion: the encoded bytes and the scale used, which is null
 * when the image was not resized.
 */
namespace ZensaTro.Recorder.LocalStorage.Conversions
{
    public class ImageConversionReport
    {
        private readonly byte[] image;
        private readonly Scale appliedScale;

        public ImageConversionReport(byte[] image, Scale appliedScale)
        {
            this.image = image;
            this.appliedScale = appliedScale;
        }

        public byte[] Image => image;
        public Scale AppliedScale => appliedScale;
    }
}
