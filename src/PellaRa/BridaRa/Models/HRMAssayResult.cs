/*
 * Holds one detector's HRM well results on one channel; HRMAssayResultCollection.Find looks it up
 * by both.
 */
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class HRMAssayResult
    {
        public string DetectorName { get; set; }

        public int ChannelIndex { get; set; }

        public List<HRMWcResult> HRMWcResults { get; set; } = new List<HRMWcResult>();
    }
}
