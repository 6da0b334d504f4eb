using System.Globalization;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Concentrations are kept and shown to four significant digits.
    /// </summary>
    public static class ConcentrationHelper
    {
        public static string Format(double value)
        {
            return value.ToString("G4", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The value to four significant digits; NaN, infinite and negative values give 0.
        /// </summary>
        public static double NormalizeConcentration(double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value) || value < 0) return 0;
            return double.Parse(value.ToString("G4", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }
    }
}
