/*
 * Holds the fields of a step to change.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    using System;

    public class StepPatchViewModel
    {
        public string Title { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Order and the two TimeSpans cannot be null, so a value left unset reads as 0 or
        /// TimeSpan.Zero.
        /// </summary>
        public int Order { get; set; }

        public TimeSpan TimeToAction { get; set; }

        public TimeSpan TimeFromAction { get; set; }
    }
}
