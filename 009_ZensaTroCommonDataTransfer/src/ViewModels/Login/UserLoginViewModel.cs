/*
 * Carries a username and a password for login, with no validation attributes.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Login
{
    public class UserLoginViewModel
    {
        public string Username { get; set; }

        public string Password { get; set; }
    }
}
