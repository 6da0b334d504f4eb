using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    public class HRMAssayResultCollection : List<HRMAssayResult>
    {
        /// <summary>
        /// The result of a detector's assay on a channel, or null.
        /// </summary>
        public HRMAssayResult Find(string detectorName, int channelIndex)
        {
            return this.FirstOrDefault(r => r.DetectorName == detectorName && r.ChannelIndex == channelIndex);
        }
    }
}
