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

        /// <summary>
        /// The copy shares the merged experiment and the RQ result, which are replaced rather than
        /// edited.
        /// </summary>
        public GeneStudyInfo DeepClone()
        {
            var clone = (GeneStudyInfo)MemberwiseClone();
            clone.Properties = new StringProperties();
            foreach (var p in Properties) clone.Properties.Add(p.Key, p.Value);
            clone.RqSetting = RqSetting == null ? null : RqSetting.DeepClone();
            return clone;
        }

        public bool AreEqual(GeneStudyInfo other)
        {
            return other != null && StudyName == other.StudyName && Properties.AreEqual(other.Properties)
                && MergedExperiment == other.MergedExperiment && RqResult == other.RqResult
                && ModelCompare.Same(RqSetting, other.RqSetting, (a, b) => a.AreEqual(b));
        }
    }
}
