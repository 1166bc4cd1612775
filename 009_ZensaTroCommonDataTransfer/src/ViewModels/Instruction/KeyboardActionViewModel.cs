/*
 * Returns a keyboard action as its inherited Guid plus a key.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    public class KeyboardActionViewModel : ActionViewModel
    {
        public string Key { get; set; }
    }
}
