using System.Collections.Generic;
using Newtonsoft.Json;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The amplification curves used by the Ct analysis, one per channel and well.
    /// </summary>
    public class CtData
    {
        /// <summary>
        /// Written to the experiment file, so that an opened experiment shows its curves.
        /// </summary>
        [JsonProperty("Curves")]
        private readonly Dictionary<(int, int), double[]> _curves = new Dictionary<(int, int), double[]>();

        public ICollection<double[]> Intensities
        {
            get { return _curves.Values; }
        }

        /// <summary>
        /// The per-cycle curve of a well on a channel, or null.
        /// </summary>
        public double[] GetIntensities(int channelIndex, int wellIndex)
        {
            double[] curve;
            return _curves.TryGetValue((channelIndex, wellIndex), out curve) ? curve : null;
        }

        public void SetIntensities(int channelIndex, int wellIndex, double[] curve)
        {
            _curves[(channelIndex, wellIndex)] = curve;
        }
    }
}
