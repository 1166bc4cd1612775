/*
 * Holds a user's first name and last name.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Profile
{
    public class ProfileViewModel
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }
    }
}
