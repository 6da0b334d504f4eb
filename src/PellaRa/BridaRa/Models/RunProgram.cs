namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The temperature program of a run: its stages, lid temperature, tube volume and mode.
    /// </summary>
    public class RunProgram
    {
        public RunStageCollection Stages { get; set; } = new RunStageCollection();

        public double CoverTemp { get; set; }

        public double TubeVolume { get; set; }

        public int RunMode { get; set; }
    }
}
