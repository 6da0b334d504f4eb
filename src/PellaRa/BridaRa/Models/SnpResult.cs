/*
 * Holds per-well genotype results in a list that starts empty.
 */
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class SnpResult
    {
        public List<SnpWdResult> WdResults { get; set; } = new List<SnpWdResult>();
    }
}
