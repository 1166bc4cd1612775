/*
 * Decides whether a recorded keyboard action and its modifier form a step-ending combination:
 * Control with a letter A–Z or with Esc. IsStepEndKeyCombination checks three things in turn: the
 * action is a KeyboardAction, the modifier is one of the Control keys, and the key name appears in
 * the key list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZensaTro.DeviceInput.Interface;
using ZensaTro.Recorder.Keyboard.Actions;
using ZensaTro.Recorder.Model;

namespace ZensaTro.Recorder.Keyboard.Definitions {
    public class StepCreationModifiedKeys {

        /// <summary>
        /// Keys that end a step when pressed with Control.
        /// </summary>
        private static readonly IReadOnlyCollection<KeyboardKeys> ControlModified =
            new List<KeyboardKeys> {
                KeyboardKeys.A,
                KeyboardKeys.B,
                KeyboardKeys.C,
                KeyboardKeys.D,
                KeyboardKeys.E,
                KeyboardKeys.F,
                KeyboardKeys.G,
                KeyboardKeys.H,
                KeyboardKeys.I,
                KeyboardKeys.J,
                KeyboardKeys.K,
                KeyboardKeys.L,
                KeyboardKeys.M,
                KeyboardKeys.N,
                KeyboardKeys.O,
                KeyboardKeys.P,
                KeyboardKeys.Q,
                KeyboardKeys.R,
                KeyboardKeys.S,
                KeyboardKeys.T,
                KeyboardKeys.U,
                KeyboardKeys.V,
                KeyboardKeys.W,
                KeyboardKeys.X,
                KeyboardKeys.Y,
                KeyboardKeys.Z,
                KeyboardKeys.Esc,
            };

        /// <summary>
        /// Either Control key counts; any other modifier gives false.
        /// </summary>
        private static readonly IReadOnlyCollection<KeyboardKeys> ControlModifiers =
            new List<KeyboardKeys> {
                KeyboardKeys.ControlLeft,
                KeyboardKeys.ControlRight,
            };

        public bool IsStepEndKeyCombination(ModifiedAction action) {
            // The type check must come first, because && short-circuits and
            // IsActionInKeyCollection casts without checking.
            if (IsKeyboardAction(action.Action) &&
                ControlModifiers.Contains(action.Modifier) &&
                IsActionInKeyCollection(action.Action, ControlModified)) {
                return true;
            }

            return false;
        }

        private bool IsKeyboardAction(IAction action) {
            return action is KeyboardAction;
        }

        private bool IsActionInKeyCollection(IAction action, IEnumerable<KeyboardKeys> collection) {
            var key = ((KeyboardAction)action).Key;
            // Enum values are matched by name against the string Key, so KeyboardKeys.Esc matches
            // only "Esc" exactly, case included.
            return collection.Select(k => k.ToString()).Contains(key);
        }
    }
}
