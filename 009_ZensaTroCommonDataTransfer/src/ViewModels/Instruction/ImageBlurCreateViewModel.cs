/*
 * Lists the rectangles to blur on an image.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    using System.Collections.Generic;
    using System.Drawing;

    public class ImageBlurCreateViewModel
    {
        /// <summary>
        /// Starts as an empty list, so it is not null unless a caller sets it.
        /// </summary>
        public ICollection<Rectangle> Rectangles { get; set; } = new List<Rectangle>();
    }
}
