using System.Collections.Generic;
using System.Drawing;

namespace ZensaTro.Recorder.Model
{
    /// <summary>
    /// A step as the recorder hands it to a store; set once at construction, like Step.
    /// </summary>
    public class StepWrite
    {
        public StepWrite(int order, List<IAction> actions, Image instructionImage)
        {
            Order = order;
            Actions = actions;
            InstructionImage = instructionImage;
        }

        public int Order { get; }
        public List<IAction> Actions { get; }
        public Image InstructionImage { get; }
    }
}
