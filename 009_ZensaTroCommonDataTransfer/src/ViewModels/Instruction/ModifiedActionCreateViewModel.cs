/*
 * Wraps an inner action with a modifier, and the inner action may be another modified action.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    using System.ComponentModel.DataAnnotations;

    public class ModifiedActionCreateViewModel : ActionCreateViewModel
    {
        /// <summary>
        /// Unlike the recording DTO, the modifier is required here, so an empty or whitespace-only
        /// value also fails.
        /// </summary>
        [Required]
        public string Modifier { get; set; }

        [Required]
        public ActionCreateViewModel Action { get; set; }
    }
}
