/*
 * Carries the current password and the new one for a password change.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Profile
{
    public class ChangePasswordViewModel
    {
        public string CurrentPassword { get; set; }

        public string NewPassword { get; set; }
    }
}
