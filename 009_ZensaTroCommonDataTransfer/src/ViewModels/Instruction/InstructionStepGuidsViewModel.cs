/*
 * Describes an instruction through the ids of its steps instead of the steps themselves.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    using System;
    using System.Collections.Generic;

    public class InstructionStepGuidsViewModel
    {
        public Guid Guid { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public int? Duration { get; set; }

        /// <summary>
        /// Starts empty, so an instruction with no steps reads as an empty collection rather than
        /// null, unless the collection is reassigned.
        /// </summary>
        public ICollection<Guid> StepGuids { get; set; } = new List<Guid>();
    }
}
