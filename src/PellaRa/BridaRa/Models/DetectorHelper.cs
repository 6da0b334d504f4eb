namespace PellaRa.BridaRa.Models
{
    public static class DetectorHelper
    {
        /// <summary>
        /// The localized name of a task type.
        /// </summary>
        public static string GetTaskName(AssayTaskType taskType)
        {
            return I18nHelper.GetEnumText(taskType);
        }
    }
}
