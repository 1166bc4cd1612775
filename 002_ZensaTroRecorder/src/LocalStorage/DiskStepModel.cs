/*
 * Holds what is serialized for one step: its order, its possibly rescaled actions and the
 * converted instruction image bytes.
 */
using System.Collections.Generic;
using ZensaTro.Recorder.Model;

namespace ZensaTro.Recorder.LocalStorage
{
    public class DiskStepModel
    {
        public DiskStepModel(int order, List<IAction> actions, byte[] instructionImage)
        {
            Order = order;
            Actions = actions;
            InstructionImage = instructionImage;
        }

        public int Order { get; }

        public List<IAction> Actions { get; }

        public byte[] InstructionImage { get; }
    }
}
