/*
 * Carries one recorded step: its ordered actions, the waits around them, and two images as raw
 * bytes.
 */
namespace ZensaTro.Common.DataTransfer.DTO.Recording
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    public class StepCreateDto
    {
        /// <summary>
        /// Items are typed as the empty base action, so a consumer must check each item's runtime
        /// type before it can read any fields.
        /// </summary>
        [Required]
        public IList<ActionCreateDto> Actions { get; set; }

        [Required]
        public int Order { get; set; }

        [Required]
        public TimeSpan TimeToAction { get; set; }

        [Required]
        public TimeSpan TimeFromAction { get; set; }

        /// <summary>
        /// Required rejects only a null array, so an empty array passes.
        /// </summary>
        [Required]
        public byte[] InstructionImage { get; set; }

        [Required]
        public byte[] ValidationImage { get; set; }
    }
}
