using System.Globalization;

namespace PellaRa.BridaRa.Models
{
    public static class KnownQcRules
    {
        /// <summary>
        /// Parses value into the rule's limit; true when it is accepted, that is when it is a
        /// number other than the limit the rule has.
        /// </summary>
        public static bool SetRuleValue(QcRule rule, string value)
        {
            double limit;
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out limit)) return false;
            string text = limit.ToString(CultureInfo.CurrentCulture);
            if (text == rule.DisplayValue) return false;
            rule.DisplayValue = text;
            return true;
        }
    }
}
