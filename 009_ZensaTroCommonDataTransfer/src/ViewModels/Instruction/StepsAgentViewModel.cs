/*
 * Describes a step for an agent: its order, timing, actions and validation image as bytes. It has
 * no instruction image and no description.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    using System;
    using System.Collections.Generic;

    public class StepsAgentViewModel
    {
        public Guid Guid { get; set; }
        
        public string Title { get; set; }

        public int Order { get; set; }

        public TimeSpan TimeToAction { get; set; }

        public TimeSpan TimeFromAction { get; set; }

        public byte[] ValidationImage { get; set; }

        /// <summary>
        /// Typed as IEnumerable, so callers can only enumerate it; it starts as an empty list.
        /// </summary>
        public IEnumerable<ActionViewModel> Actions { get; set; } = new List<ActionViewModel>();
    }
}
