/*
 * Holds the genotyping settings as a list of per-target entries, empty at first.
 */
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class SnpAnalysisSetting
    {
        public IList<SnpDetectorAnalysisSetting> DetectorSettings { get; set; } = new List<SnpDetectorAnalysisSetting>();
    }
}
