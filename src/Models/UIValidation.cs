/*
 * Checks that no two detectors in a DetectorViewModels collection share a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PellaRa.BridaRa.View.Models.ViewModels;

namespace PellaRa.BridaRa.View.Models
{
    public static class UIValidation
    {
        /// <summary>
        /// Returns true for a null collection, and otherwise false at the first repeated Name.
        /// Comparison uses ordinal string equality, so "A","B","A" fails on the third name while
        /// "A","a" passes. Two null names also count as a repeat.
        /// </summary>
        public static bool CheckTargetNameValid(DetectorViewModels Detectors)
        {
            if (Detectors == null)
            {
                return true;
            }
            List<string> Names = new List<string>();
            // A detector with several assays has several rows; each detector is compared once.
            foreach (var detector in Detectors.Select(d => d.Detector).Distinct())
            {
                if (Names.Contains(detector.Name))
                {
                    return false;
                }
                Names.Add(detector.Name);
            }
            return true;
        }
    }
}
