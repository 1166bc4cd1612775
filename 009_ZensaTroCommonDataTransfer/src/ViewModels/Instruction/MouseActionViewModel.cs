/*
 * Returns a mouse action as its Guid, a button name and an X, Y position.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    public class MouseActionViewModel : ActionViewModel
    {
        public string Button { get; set; }

        public int X { get; set; }

        public int Y { get; set; }
    }
}
