using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The melt curve of one well on one channel, its derivative and its peaks.
    /// </summary>
    public class MeltWcResult
    {
        public int WellIndex { get; set; }

        public int ChannelIndex { get; set; }

        public double StartTemp { get; set; }

        public double[] Intensities { get; set; }

        /// <summary>
        /// -dF/dT, sampled a tenth of the reading step apart, at least 0.1 degrees, with a whole
        /// number of points per gap; first and last points line up with the first and last readings.
        /// </summary>
        public double[] Derivatives { get; set; }

        public IList<MeltPeak> Peaks { get; set; } = new List<MeltPeak>();

        /// <summary>
        /// How many of Peaks are valid.
        /// </summary>
        public int ValidPeakCount { get; set; }
    }
}
