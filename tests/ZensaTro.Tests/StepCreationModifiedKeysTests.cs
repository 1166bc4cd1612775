/*
 * Checks which modifier and action pairs StepCreationModifiedKeys treats as ending a recorded
 * step.
 */
using ZensaTro.DeviceInput.Interface;
using ZensaTro.Recorder.Keyboard.Actions;
using ZensaTro.Recorder.Keyboard.Definitions;
using ZensaTro.Recorder.Model;
using ZensaTro.Recorder.Mouse;
using Xunit;

namespace ZensaTro.Tests
{
    public class StepCreationModifiedKeysTests
    {
        private readonly StepCreationModifiedKeys keys = new StepCreationModifiedKeys();

        /// <summary>
        /// Wraps the pair in the ModifiedAction that the check takes.
        /// </summary>
        private bool EndsStep(KeyboardKeys modifier, IAction action) =>
            keys.IsStepEndKeyCombination(new ModifiedAction(modifier, action));

        [Fact]
        public void OnlyControlWithALetterOrEscEndsAStep()
        {
            Assert.True(EndsStep(KeyboardKeys.ControlLeft, new KeyboardAction("S")));
            // The right-hand Control counts as well as the left.
            Assert.True(EndsStep(KeyboardKeys.ControlRight, new KeyboardAction("Esc")));
            // A letter key as the modifier does not count.
            Assert.False(EndsStep(KeyboardKeys.A, new KeyboardAction("S")));
            // Enter is neither a letter nor Esc.
            Assert.False(EndsStep(KeyboardKeys.ControlLeft, new KeyboardAction("Enter")));
            // A mouse action does not end a step, even with Control held.
            Assert.False(EndsStep(KeyboardKeys.ControlLeft, new MouseAction(1, 2, "Left")));
        }
    }
}
