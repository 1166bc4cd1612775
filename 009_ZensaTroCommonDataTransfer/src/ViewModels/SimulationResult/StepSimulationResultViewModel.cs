/*
 * Reports one simulated step: its id, a status string, a decimal similarity and its start and end
 * times.
 */
namespace ZensaTro.Common.DataTransfer.ViewModels.SimulationResult
{
    using System;

    public class StepSimulationResultViewModel
    {
        public Guid StepId { get; set; }

        public string Status { get; set; }

        public decimal Similarity { get; set; }

        /// <summary>
        /// End minus start gives the run time; for example, a start at 10:00:00 and an end at
        /// 10:00:05 give 5 seconds.
        /// </summary>
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }
    }
}
