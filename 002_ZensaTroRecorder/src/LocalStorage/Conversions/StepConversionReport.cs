/*
 * Pairs a step's converted image bytes with its actions, which are rescaled copies when the image
 * was shrunk and otherwise the step's own list.
 */
using System.Collections.Generic;
using ZensaTro.Recorder.Model;

namespace ZensaTro.Recorder.LocalStorage.Conversions
{
    public class StepConversionReport
    {
        private readonly byte[] image;
        private readonly List<IAction> stepActions;

        public StepConversionReport(byte[] image, List<IAction> stepActions)
        {
            this.image = image;
            this.stepActions = stepActions;
        }

        public byte[] Image => image;
        public List<IAction> StepActions => stepActions;
    }
}
