using System;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// What the instrument reported about a finished run.
    /// </summary>
    public class RunInfo
    {
        public string SerialNo { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// The program that actually ran; null when the run used Experiment.Run_Program.
        /// </summary>
        public RunProgram Program { get; set; }

        public RunTempCollection Temps { get; set; } = new RunTempCollection();
    }
}
