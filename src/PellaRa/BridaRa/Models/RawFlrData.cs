namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// One plate reading: Intensities[channelIndex][wellIndex], smoothed, and the raw values.
    /// </summary>
    public class RawFlrData
    {
        public byte StageIndex { get; set; }

        public int CycleIndex { get; set; }

        /// <summary>
        /// Block temperature at the reading (melt stages).
        /// </summary>
        public double Temp { get; set; }

        public double[][] Intensities { get; set; }

        public double[][] RawIntensities { get; set; }
    }
}
