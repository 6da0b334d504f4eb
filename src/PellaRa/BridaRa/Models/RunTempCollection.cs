using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Block temperatures recorded during a run.
    /// </summary>
    public class RunTempCollection : List<double>
    {
    }
}
