/*
 * Stores one recorded step in get-only properties: order, actions, two timing spans and two
 * images, all set by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ZensaTro.Recorder.Model
{
    public class Step
    {
        public Step(int order, List<IAction> actions, TimeSpan timeToAction, TimeSpan timeFromAction, Image instructionImage, Image validationImage)
        {
            Order = order;
            // The caller's list is kept by reference, so its later changes show in Actions; no
            // argument is null-checked.
            Actions = actions;
            TimeToAction = timeToAction;
            TimeFromAction = timeFromAction;
            InstructionImage = instructionImage;
            ValidationImage = validationImage;
        }

        public int Order { get; }
        public TimeSpan TimeFromAction { get; }
        public TimeSpan TimeToAction { get; }

        public List<IAction> Actions { get; }
        public Image InstructionImage { get;}
        public Image ValidationImage { get; }
    }
}
