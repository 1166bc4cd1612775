/*
 * Identifies an agent by its fully qualified domain name and a key held as raw bytes.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Agent
{
    public class AgentAuthenticationViewModel
    {
        public string FullyQualifiedDomainName { get; set; }

        public byte[] Key { get; set; }
    }
}
