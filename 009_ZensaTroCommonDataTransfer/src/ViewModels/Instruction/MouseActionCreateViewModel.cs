/*
 * Creates a mouse action from a button name and an X, Y position.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    using System.ComponentModel.DataAnnotations;

    public class MouseActionCreateViewModel : ActionCreateViewModel
    {
        /// <summary>
        /// Button must be non-empty and not only whitespace.
        /// </summary>
        [Required]
        public string Button { get; set; }

        [Required]
        public int X { get; set; }

        [Required]
        public int Y { get; set; }
    }
}
