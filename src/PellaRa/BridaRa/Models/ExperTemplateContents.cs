namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The parts of an experiment that a template keeps.
    /// </summary>
    [System.Flags]
    public enum ExperTemplateContents
    {
        None = 0,
        Plate = 1,
        Detectors = 2,
        Samples = 4,
        RunProgram = 8,
        AnalysisSetting = 16
    }
}
