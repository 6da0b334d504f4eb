using System.Collections.Generic;
using System.Linq;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services
{
    public static class AnalysisHelper
    {
        /// <summary>
        /// True when the plates differ in a part that changes an analysis result: the wells, their
        /// samples, omission, and each well's assays, tasks and known concentrations.
        /// </summary>
        public static bool IsAnalysisParamChanged(Plate oldPlate, Plate newPlate)
        {
            if (oldPlate == null || newPlate == null) return oldPlate != newPlate;
            return !Describe(oldPlate).SequenceEqual(Describe(newPlate));
        }

        private static IEnumerable<string> Describe(Plate plate)
        {
            return plate.Wells.Select(w => w.WellIndex + "|" + w.SampleId + "|" + w.Omit + "|" + string.Join(";",
                w.FindAssayTasks(t => true).Select(t => (t.Detector == null ? null : t.Detector.Name) + "," + t.Assay.Name + "," + t.Assay.DyeName + "," + t.TaskType + "," + t.KnownConcentration.ToString("R"))));
        }
    }
}
