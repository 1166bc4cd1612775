/*
 * Base for returned actions, holding only the Guid that every derived action shares.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    using System;

    public class ActionViewModel
    {
        public Guid Guid { get; set; }
    }
}
