/*
 * Wraps another action with an optional modifier, and the inner action may itself be a modified
 * action, so actions can nest.
 */
namespace ZensaTro.Common.DataTransfer.DTO.Recording
{
    using System.ComponentModel.DataAnnotations;

    public class ModifiedActionCreateDto : ActionCreateDto
    {
        public string Modifier { get; set; }

        [Required]
        public ActionCreateDto Action { get; set; }
    }
}
