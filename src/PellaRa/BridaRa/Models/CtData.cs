using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The amplification curves used by the Ct analysis, one per channel and well.
    /// </summary>
    public class CtData
    {
        private readonly Dictionary<Tuple<int, int>, double[]> _curves = new Dictionary<Tuple<int, int>, double[]>();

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
            return _curves.TryGetValue(Tuple.Create(channelIndex, wellIndex), out curve) ? curve : null;
        }

        public void SetIntensities(int channelIndex, int wellIndex, double[] curve)
        {
            _curves[Tuple.Create(channelIndex, wellIndex)] = curve;
        }
    }
}
