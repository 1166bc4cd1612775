/*
 * Holds the title and description for a new instruction.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    using System.ComponentModel.DataAnnotations;

    public class InstructionCreateViewModel
    {
        /// <summary>
        /// Title must be non-empty and not only whitespace, while Description is optional.
        /// </summary>
        [Required]
        public string Title { get; set; }

        public string Description { get; set; }
    }
}
