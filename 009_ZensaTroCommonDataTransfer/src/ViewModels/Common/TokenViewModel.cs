/*
 * Wraps a single token string so it can be passed as an object.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Common
{
    public class TokenViewModel
    {
        public string Token { get; set; }
    }
}
