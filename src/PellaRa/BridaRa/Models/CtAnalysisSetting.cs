/*
 * Ct analysis settings: the algorithm, the stages and step used, S-curve fitting, per-assay
 * thresholds and baselines, and per-well baselines. DeepClone and AreEqual each walk every field,
 * so a new field has to be added to both.
 */
using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    public class CtAnalysisSetting
    {
        public string AlgorithmName { get; set; }

        public int[] UsedStages { get; set; }

        public int UsedStep { get; set; }

        public bool IsSCurveFittingEnabled { get; set; }

        public List<CtAssayAnalysisSetting> AssaySettings { get; set; } = new List<CtAssayAnalysisSetting>();

        /// <summary>
        /// Wells with a baseline of their own, which the analysis uses instead of the assay's.
        /// </summary>
        public List<WellBaselineSetting> WellBaselineSettings { get; set; } = new List<WellBaselineSetting>();

        public CtAnalysisSetting DeepClone()
        {
            // MemberwiseClone copies the name, step and flag, but would leave the array and both
            // lists shared, so those are replaced next.
            var clone = (CtAnalysisSetting)MemberwiseClone();
            // A null stage array stays null rather than becoming empty.
            clone.UsedStages = UsedStages == null ? null : (int[])UsedStages.Clone();
            clone.AssaySettings = AssaySettings.Select(s => s.DeepClone()).ToList();
            clone.WellBaselineSettings = WellBaselineSettings.Select(s => s.DeepClone()).ToList();
            return clone;
        }

        public bool AreEqual(CtAnalysisSetting other)
        {
            // The scalar fields are checked first, so the item-by-item comparisons of stages and
            // settings run only when those already match.
            return other != null && AlgorithmName == other.AlgorithmName && UsedStep == other.UsedStep
                && IsSCurveFittingEnabled == other.IsSCurveFittingEnabled
                && ModelCompare.Items(UsedStages, other.UsedStages, (a, b) => a == b)
                && ModelCompare.Items(AssaySettings, other.AssaySettings, (a, b) => a.AreEqual(b))
                && ModelCompare.Items(WellBaselineSettings, other.WellBaselineSettings, (a, b) => a.AreEqual(b));
        }
    }
}
