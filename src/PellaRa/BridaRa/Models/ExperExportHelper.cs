using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public static class ExperExportHelper
    {
        /// <summary>
        /// Every export item, in declaration order.
        /// </summary>
        public static IEnumerable<ExperExportItems> GetAllExportItems()
        {
            throw new NotImplementedException();
        }
    }
}
