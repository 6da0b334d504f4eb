using System;
using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    public static class ExperExportHelper
    {
        /// <summary>
        /// Every export item, in declaration order.
        /// </summary>
        public static IEnumerable<ExperExportItems> GetAllExportItems()
        {
            return Enum.GetValues(typeof(ExperExportItems)).Cast<ExperExportItems>();
        }
    }
}
