/*
 * Empty base type that the keyboard, mouse and modified action DTOs derive from.
 */
namespace ZensaTro.Common.DataTransfer.DTO.Recording
{
    public class ActionCreateDto
    {
    }
}
