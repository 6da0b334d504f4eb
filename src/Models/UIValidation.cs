using System;
using System.Collections.Generic;
using System.Linq;
using PellaRa.BridaRa.View.Models.ViewModels;

namespace PellaRa.BridaRa.View.Models
{
    public static class UIValidation
    {
        /// <summary>
        /// True when no two detectors share a name; a null collection counts as valid. The
        /// comparison is exact and case-sensitive, and the first duplicate returns false at once.
        /// </summary>
        public static bool CheckTargetNameValid(DetectorViewModels Detectors)
        {
            if (Detectors == null)
            {
                return true;
            }
            List<string> Names = new List<string>();
            foreach (DetectorDisplayViewModels detector in Detectors)
            {
                if (Names.Contains(detector.Detector.Name))
                {
                    return false;
                }
                Names.Add(detector.Detector.Name);
            }
            return true;
        }
    }
}
