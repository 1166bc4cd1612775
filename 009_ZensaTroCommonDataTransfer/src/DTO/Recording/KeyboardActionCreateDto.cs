/*
 * Carries the single key of a recorded keyboard action.
 */
namespace ZensaTro.Common.DataTransfer.DTO.Recording
{
    using System.ComponentModel.DataAnnotations;

    public class KeyboardActionCreateDto : ActionCreateDto
    {
        /// <summary>
        /// Validation rejects a Key that is null, empty or only whitespace.
        /// </summary>
        [Required]
        public string Key { get; set; }
    }
}
