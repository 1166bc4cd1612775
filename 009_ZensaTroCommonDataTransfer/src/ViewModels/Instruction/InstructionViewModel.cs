/*
 * Describes an instruction by id, title, description and an optional Duration, without its steps.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    using System;

    public class InstructionViewModel
    {
        public Guid Guid { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public int? Duration { get; set; }

    }
}
