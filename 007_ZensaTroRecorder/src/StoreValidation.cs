/*
 * Enforces the store's ordering rules and looks steps up by their order. Each check walks the
 * given sequence, so every lookup costs a linear scan.
 */
using ZensaTro.Recorder.Model;

namespace ZensaTro.Recorder
{
    using System.Collections.Generic;
    using System.Linq;

    public class StoreValidation
    {
        public void ValidateStep(
            StepWrite step,
            IEnumerable<StepWrite> steps)
        {
            // must be not null
            if (step is null)
            {
                throw new CannotAddNullStepToStoreException();
            }

            // must not already exist
            if (this.ContainsStepAtOrder(step.Order, steps))
            {
                // The duplicate check runs first. With orders 0–2 stored, adding order 1 reports a
                // duplicate rather than a gap.
                throw new StepOrderAlreadyInStoreException();
            }

            // must be subsequent (1 after the last)
            if (step.Order != steps.Count())
            {
                // With three stored steps the next order must be 3, so order 5 or -1 lands here.
                throw new CannotAddNonSubsequentStepOrderException();
            }
        }

        public bool ContainsStepAtOrder(
            int order,
            IEnumerable<StepWrite> steps)
        {
            return this.GetStepsAtOrder(order, steps).Any();
        }

        public IEnumerable<StepRead> GetStepsAtOrderRead(
            int order,
            IEnumerable<StepWrite> steps)
        {
            return this.GetStepsAtOrder(order, steps)
                .Select(Convert);
        }

        public IEnumerable<StepWrite> GetStepsAtOrder(
            int order,
            IEnumerable<StepWrite> steps)
        {
            // This is a deferred query that runs again on each enumeration, so GetStep scans the
            // steps twice.
            return steps.Where(s => s.Order == order);
        }

        private static StepRead Convert(
            StepWrite step)
        {
            // Builds a new StepRead from the stored step's order, actions and instruction image.
            return new StepRead(step.Order, step.Actions, step.InstructionImage);
        }
    }
}
