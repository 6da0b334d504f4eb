namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// The kind of operation an operator log entry records.
    /// </summary>
    public enum OperatorType
    {
        Login,
        Logout,
        RunExperiment,
        ExportData
    }
}
