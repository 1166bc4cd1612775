/*
 * Describes an enrolled agent by host name, IP address, operating system version and enrolment
 * time. Every value is a plain string except the date.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Agent
{
    using System;

    public class AgentViewModel
    {
        public string FullyQualifiedDomainName { get; set; }

        public string IpAddress { get; set; }

        public string OperatingSystemVersion { get; set; }

        public DateTime DateEnrolled { get; set; }
    }
}
