/*
 * Empty base type for the keyboard, mouse and modified action create view models.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    public class ActionCreateViewModel
    {
    }
}
