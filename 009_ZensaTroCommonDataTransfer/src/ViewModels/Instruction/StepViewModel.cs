/*
 * Describes a stored step that refers to its images by id instead of carrying their bytes.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    using System;
    using System.Collections.Generic;

    public class StepViewModel
    {
        public Guid Guid { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public int Order { get; set; }

        public TimeSpan TimeToAction { get; set; }

        public TimeSpan TimeFromAction { get; set; }
        
        /// <summary>
        /// Image ids here take the place of the byte arrays used by the create models.
        /// </summary>
        public Guid InstructionImageId { get; set; }

        public Guid ValidationImageId { get; set; }

        /// <summary>
        /// Empty by default; the runtime type of each item tells the kind of action.
        /// </summary>
        public ICollection<ActionViewModel> Actions { get; set; } = new List<ActionViewModel>();
    }
}
