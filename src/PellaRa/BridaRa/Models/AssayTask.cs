namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// One assay of a target in a well, with its task and known concentration.
    /// </summary>
    public class AssayTask
    {
        public Assay Assay { get; set; }

        public Detector Detector
        {
            get { return Assay == null ? null : Assay.Detector; }
        }

        public int ChannelIndex
        {
            get { return Assay.ChannelIndex; }
        }

        public AssayTaskType TaskType { get; set; }

        public string TaskName
        {
            get { return DetectorHelper.GetTaskName(TaskType); }
        }

        public double KnownConcentration { get; set; }
    }
}
