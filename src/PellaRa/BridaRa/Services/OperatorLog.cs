namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// One entry of the operator log.
    /// </summary>
    public class OperatorLog
    {
        public string UserName { get; set; }

        /// <summary>
        /// An OperatorType value.
        /// </summary>
        public int OperatorType { get; set; }

        public string OperatorItem { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }
    }
}
