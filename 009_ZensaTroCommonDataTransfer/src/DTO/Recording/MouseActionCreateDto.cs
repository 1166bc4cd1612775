/*
 * Describes a recorded mouse action as a button name and an X, Y position.
 */
namespace ZensaTro.Common.DataTransfer.DTO.Recording
{
    using System.ComponentModel.DataAnnotations;

    public class MouseActionCreateDto : ActionCreateDto
    {
        /// <summary>
        /// Validation rejects a Button that is null, empty or only whitespace.
        /// </summary>
        [Required]
        public string Button { get; set; }
        
        [Required]
        public int X { get; set; }

        [Required]
        public int Y { get; set; }
    }
}
