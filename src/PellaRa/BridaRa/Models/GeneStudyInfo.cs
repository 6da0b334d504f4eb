using System;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// A gene-expression study over several merged experiments.
    /// </summary>
    public class GeneStudyInfo
    {
        public string StudyName { get; set; }

        public StringProperties Properties { get; set; } = new StringProperties();

        /// <summary>
        /// Null until experiments are merged.
        /// </summary>
        public MergedExperiment MergedExperiment { get; set; }

        public RqAnalysisSetting RqSetting { get; set; }

        public RqResult RqResult { get; set; }

        public GeneStudyInfo DeepClone()
        {
            throw new NotImplementedException();
        }

        public bool AreEqual(GeneStudyInfo other)
        {
            throw new NotImplementedException();
        }
    }
}
