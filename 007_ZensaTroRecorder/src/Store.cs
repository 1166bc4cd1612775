/*
 * Keeps recorded steps in memory as a list whose positions match their orders, starting at zero.
 * Add runs each step through StoreValidation before appending, so the list stays contiguous from
 * order 0, and raises StepAdded afterwards. Reads look steps up by order and return StepRead
 * objects. Removal drops only the tail, which keeps the ordering intact.
 */
using ZensaTro.Recorder.Model;

namespace ZensaTro.Recorder
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Store : IRecorderStore
    {
        private readonly List<StepWrite> steps;
        private readonly StoreValidation storeValidation;

        public Store()
        {
            this.steps = new List<StepWrite>();
            this.storeValidation = new StoreValidation();
        }

        // events
        public event Action StepAdded;

        public event Action<Exception> OnStoreFailure;


        public void OpenRecording(
            Guid recordingId)
        {
        }

        public void CloseRecording(
            Guid recordingId)
        {
        }

        public void Add(
            StepWrite step)
        {
            // Throws before any change, so a rejected step leaves the list untouched.
            this.storeValidation.ValidateStep(step, this.steps);

            this.steps.Add(step);

            this.StepAdded?.Invoke();
        }

        public int Count()
        {
            return this.steps.Count;
        }

        public StepRead GetStep(
            int index)
        {
            // The index is matched against step orders, not list positions.
            if (this.storeValidation.ContainsStepAtOrder(index, this.steps) == false)
            {
                throw new StepNotFoundInStoreException(index);
            }

            return this.storeValidation.GetStepsAtOrderRead(index, this.steps).First();
        }

        public void RemoveLastStep()
        {
            if (this.steps.Any())
            {
                this.steps.RemoveAt(this.Count() - 1);
            }
            else
            {
                throw new CannotRemoveLastStepInEmptyStoreException();
            }
        }
    }
}
