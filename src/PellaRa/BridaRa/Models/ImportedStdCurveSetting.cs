using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Standard curves imported from another experiment, and which assays use them.
    /// </summary>
    public class ImportedStdCurveSetting
    {
        public List<ImportedStdCurveAssay> ImportedAssays { get; set; } = new List<ImportedStdCurveAssay>();

        public List<ImportedStdCurveUsedAssay> UsedAssays { get; set; } = new List<ImportedStdCurveUsedAssay>();
    }
}
