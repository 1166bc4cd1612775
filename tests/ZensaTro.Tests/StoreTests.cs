/*
 * Checks Store: steps must come in order from 0 with no gaps or repeats, lookup is by order, and
 * only the last step can be removed.
 */
using System.Collections.Generic;
using System.Drawing;
using ZensaTro.Recorder;
using ZensaTro.Recorder.Keyboard.Actions;
using ZensaTro.Recorder.Model;
using Xunit;

namespace ZensaTro.Tests
{
    public class StoreTests
    {
        [Fact]
        public void KeepsStepsByOrderUntilTheLastIsRemoved()
        {
            var store = new Store();
            var actions = new List<IAction> {new KeyboardAction("A")};
            var image = new Bitmap(2, 2);
            // The first step must have order 0; empty actions and a null image are accepted.
            store.Add(new StepWrite(0, new List<IAction>(), null));
            store.Add(new StepWrite(1, actions, image));

            var step = store.GetStep(1);
            Assert.Equal(2, store.Count());
            // The tuple comparison uses reference equality for the list and the bitmap, so the
            // store is expected to return the very objects it was given; the cast makes the tuple
            // types match.
            Assert.Equal((1, actions, (Image)image), (step.Order, step.Actions, step.InstructionImage));

            store.RemoveLastStep();
            Assert.Equal(1, store.Count());
            // Once order 1 is removed, asking for it throws instead of returning null.
            Assert.Throws<StepNotFoundInStoreException>(() => store.GetStep(1));
        }

        [Fact]
        public void RefusesStepsOutOfOrderAndRemovalFromAnEmptyStore()
        {
            var store = new Store();
            Assert.Throws<CannotRemoveLastStepInEmptyStoreException>(() => store.RemoveLastStep());
            Assert.Throws<CannotAddNullStepToStoreException>(() => store.Add(null));
            // An empty store takes only order 0, so order 1 is refused.
            Assert.Throws<CannotAddNonSubsequentStepOrderException>(() => store.Add(new StepWrite(1, null, null)));

            store.Add(new StepWrite(0, null, null));
            // A repeated order is refused even though it is the last order.
            Assert.Throws<StepOrderAlreadyInStoreException>(() => store.Add(new StepWrite(0, null, null)));
            // The refused add leaves the count unchanged.
            Assert.Equal(1, store.Count());
        }
    }
}
