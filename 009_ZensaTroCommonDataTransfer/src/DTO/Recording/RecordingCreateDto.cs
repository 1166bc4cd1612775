/*
 * Pairs a recording id with the count of its steps, and has no validation attributes.
 */
namespace ZensaTro.Common.DataTransfer.DTO.Recording
{
    using System;

    public class RecordingCreateDto
    {
        public Guid RecordingId { get; set; }

        public int StepCount { get; set; }
    }
}
