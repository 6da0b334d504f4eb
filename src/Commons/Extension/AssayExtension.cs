using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.View.Commons.Extension
{
    public static class AssayExtension
    {
        /// <summary>
        /// Detector-Dye, or Detector-Dye(Assay) when the assay has a name.
        /// </summary>
        public static string GetDisplayString(string detectorName, string assayName, string dyeName)
        {
            if (string.IsNullOrEmpty(assayName))
                return string.Format("{0}-{1}", detectorName, dyeName);
            return string.Format("{0}-{1}({2})", detectorName, dyeName, assayName);
        }

        public static string GetDisplayString(this Assay assay)
        {
            return GetDisplayString(assay.Detector.Name, assay.Name, assay.DyeName);
        }

        /// <summary>
        /// The assay's name, or its dye's name when it has none.
        /// </summary>
        public static string GetAssayName(this Assay assay)
        {
            return string.IsNullOrEmpty(assay.Name) ? assay.DyeName : assay.Name;
        }
    }
}
