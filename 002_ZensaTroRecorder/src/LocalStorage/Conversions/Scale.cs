/*
 * Holds the factor by which an image's width and height were multiplied.
 */
namespace ZensaTro.Recorder.LocalStorage.Conversions
{
    public class Scale
    {
        private readonly double factor;

        public Scale(double factor)
        {
            this.factor = factor;
        }

        public double Factor => factor;
    }
}
