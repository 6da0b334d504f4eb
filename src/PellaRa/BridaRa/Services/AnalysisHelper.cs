using System;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services
{
    public static class AnalysisHelper
    {
        /// <summary>
        /// True when the plates differ in a part that changes an analysis result.
        /// </summary>
        public static bool IsAnalysisParamChanged(Plate oldPlate, Plate newPlate)
        {
            throw new NotImplementedException();
        }
    }
}
