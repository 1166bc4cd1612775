/*
 * Carries a new step: its ordered list of actions, the waits around them, and two images as raw
 * bytes.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    public class StepCreateViewModel
    {
        /// <summary>
        /// Items are base types, so check each item's runtime type before reading its fields.
        /// </summary>
        [Required]
        public IList<ActionCreateViewModel> Actions { get; set; }

        [Required]
        public int Order { get; set; }

        [Required]
        public TimeSpan TimeToAction { get; set; }

        [Required]
        public TimeSpan TimeFromAction { get; set; }

        /// <summary>
        /// Required rejects a null array but not an empty one.
        /// </summary>
        [Required]
        public byte[] InstructionImage { get; set; }

        [Required]
        public byte[] ValidationImage { get; set; }
    }
}
