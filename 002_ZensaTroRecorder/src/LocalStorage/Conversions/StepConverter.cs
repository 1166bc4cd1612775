/*
 * Converts a recorded step for storage: the instruction image goes through ToWebPConverter, and
 * when that shrinks the image, mouse coordinates are multiplied by the same factor so they still
 * point at the same spot on the smaller image.
 */
using System.Collections.Generic;
using ZensaTro.Recorder.Model;
using ZensaTro.Recorder.Mouse;

namespace ZensaTro.Recorder.LocalStorage.Conversions
{
    public interface IStepConverter
    {
        StepConversionReport Convert(StepWrite step);
    }

    public class StepConverter : IStepConverter
    {
        private readonly ToWebPConverter imageConverter;

        public StepConverter()
        {
            imageConverter = new ToWebPConverter();
        }

        public StepConversionReport Convert(StepWrite step)
        {
            var conversion = imageConverter.Convert(step.InstructionImage);
            // No resize means the step's own action list is returned as is, not a copy.
            if (conversion.AppliedScale == null)
                return new StepConversionReport(conversion.Image, step.Actions);

            var convertedActions = new List<IAction>();
            // Only MouseAction entries change; every other action keeps its instance and its place
            // in the list.
            foreach (var action in step.Actions)
                if (action is MouseAction mouseAction)
                {
                    var convertedAction = CreatedScaleMouseAction(mouseAction, conversion.AppliedScale.Factor);
                    convertedActions.Add(convertedAction);
                }
                else
                {
                    convertedActions.Add(action);
                }

            return new StepConversionReport(conversion.Image, convertedActions);
        }

        private MouseAction CreatedScaleMouseAction(MouseAction mouseAction, double factor)
        {
            // The cast truncates toward zero: with factor 0.5, X 1235 becomes 617.
            var convertedX = (int)(factor * mouseAction.X);
            var convertedY = (int)(factor * mouseAction.Y);
            return new MouseAction(convertedX, convertedY, mouseAction.Button);
        }
    }
}
