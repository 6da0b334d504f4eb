using System;

namespace PellaRa.BridaRa.Models
{
    public static class DetectorHelper
    {
        public static string GetTaskName(AssayTaskType taskType)
        {
            throw new NotImplementedException();
        }
    }
}
