using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Ct, replicate, relative quantification, SNP, melt and HRM results of an analysis.
    /// </summary>
    public class AnalysisResult
    {
        public CtWcResultCollection WcResults { get; set; } = new CtWcResultCollection();

        public CtScResultCollection ScResults { get; set; } = new CtScResultCollection();

        /// <summary>
        /// The fitted standard curve of each assay that has one.
        /// </summary>
        public Dictionary<Assay, StandardCurveResult> StdCurveResults { get; set; } = new Dictionary<Assay, StandardCurveResult>();

        public RqResult RqResult { get; set; } = new RqResult();

        public SnpResult SnpResult { get; set; } = new SnpResult();

        public MeltResult MeltResult { get; set; } = new MeltResult();

        public HRMResult HRMResult { get; set; } = new HRMResult();

        /// <summary>
        /// The Ct result of a well on a channel, or null.
        /// </summary>
        public CtWcResult GetWcResult(int wellIndex, int channelIndex)
        {
            return WcResults.FirstOrDefault(r => r.WellIndex == wellIndex && r.ChannelIndex == channelIndex);
        }
    }
}
