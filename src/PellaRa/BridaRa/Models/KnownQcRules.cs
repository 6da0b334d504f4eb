using System;

namespace PellaRa.BridaRa.Models
{
    public static class KnownQcRules
    {
        /// <summary>
        /// Parses value into the rule's limit; true when it is accepted.
        /// </summary>
        public static bool SetRuleValue(QcRule rule, string value)
        {
            throw new NotImplementedException();
        }
    }
}
