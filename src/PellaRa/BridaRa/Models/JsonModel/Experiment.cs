namespace PellaRa.BridaRa.Models.JsonModel
{
    /// <summary>
    /// The Android form of an experiment, written as JSON: its setup only, without run
    /// information, raw data or analysis.
    /// </summary>
    public class Experiment
    {
        public ExperimentProperty Experiment_Property { get; set; } = new ExperimentProperty();

        public Plate Plate { get; set; }

        public DetectorCollection Detector_Collection { get; set; } = new DetectorCollection();

        public DyeCollection Dye_Collection { get; set; } = new DyeCollection();

        public SampleCollection Sample_Collection { get; set; } = new SampleCollection();

        public RunProgram Run_Program { get; set; } = new RunProgram();
    }
}
