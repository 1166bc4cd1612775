/*
 * Returns a modifier and the inner action it applies to, which may itself be nested.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Instruction
{
    public class ModifiedActionViewModel : ActionViewModel
    {
        public string Modifier { get; set; }

        public ActionViewModel Action { get; set; }
    }
}
