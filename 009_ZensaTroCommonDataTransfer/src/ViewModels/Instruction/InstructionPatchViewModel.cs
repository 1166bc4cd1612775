/*
 * Holds instruction fields to change. Every field can be null, and a null Duration is distinct
 * from 0.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    public class InstructionPatchViewModel
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public int? Duration { get; set; }
    }
}
