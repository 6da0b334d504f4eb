namespace PellaRa.BridaRa.Models.JsonModel
{
    /// <summary>
    /// The Android form of an experiment, written as JSON.
    /// </summary>
    public class Experiment
    {
    }
}
