/*
 * Holds user fields to change: first name, last name and role, all as strings that may be null.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.User
{
    public class UserPatchViewModel
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Role { get; set; }
    }
}
