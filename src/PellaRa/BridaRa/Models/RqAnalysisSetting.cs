/*
 * Holds the relative-quantification settings: the algorithm, the endogenous control detectors and
 * the reference sample. It can be copied, compared field by field and asked whether a detector is
 * a control.
 */
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    public class RqAnalysisSetting
    {
        public RqAnalysisAlgorithm Algorithm { get; set; }

        /// <summary>
        /// Names of the endogenous control detectors; may be null.
        /// </summary>
        public string[] EndogenousControlDetectors { get; set; }

        /// <summary>
        /// The sample the ΔΔCt compares against; may be null.
        /// </summary>
        public string ReferenceSampleId { get; set; }

        internal RqAnalysisSetting DeepClone()
        {
            var clone = (RqAnalysisSetting)MemberwiseClone();
            // The array is cloned so that changing the copy's controls leaves this setting
            // unchanged; a null array stays null.
            clone.EndogenousControlDetectors = (string[])EndogenousControlDetectors?.Clone();
            return clone;
        }

        internal bool AreEqual(RqAnalysisSetting other)
        {
            return Algorithm == other.Algorithm && ReferenceSampleId == other.ReferenceSampleId
                && ModelCompare.Items(EndogenousControlDetectors, other.EndogenousControlDetectors, (a, b) => a == b);
        }

        public bool IsEndogenousControl(string detectorName)
        {
            // A null array means no detector is a control.
            return EndogenousControlDetectors != null && EndogenousControlDetectors.Contains(detectorName);
        }
    }
}
