/*
 * Creates a keyboard action from a single key name.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    using System.ComponentModel.DataAnnotations;

    public class KeyboardActionCreateViewModel : ActionCreateViewModel
    {
        /// <summary>
        /// Validation rejects a key that is null, empty or only whitespace.
        /// </summary>
        [Required]
        public string Key { get; set; }
    }
}
