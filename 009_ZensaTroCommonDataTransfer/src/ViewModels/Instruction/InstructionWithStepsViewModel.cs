/*
 * Describes an instruction together with full view models of its steps.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    using System;
    using System.Collections.Generic;

    public class InstructionWithStepsViewModel
    {
        public Guid Guid { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public int? Duration { get; set; }

        /// <summary>
        /// Empty by default; each StepViewModel in it carries its own image ids and actions.
        /// </summary>
        public ICollection<StepViewModel> Steps { get; set; } = new List<StepViewModel>();
    }
}
