/*
 * Returns the outcome of an enrolment together with a key as raw bytes.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.Agent
{
    public class EnrollViewModel
    {
        public EnrollmentResult EnrollResult { get; set; }

        public byte[] Key { get; set; }
    }

    /// <summary>
    /// Values are implicit: Enrolled is 0 and AlreadyEnrolled is 1, so an EnrollResult that was
    /// never set reads as Enrolled.
    /// </summary>
    public enum EnrollmentResult
    {
        Enrolled,
        AlreadyEnrolled,
    }
}
