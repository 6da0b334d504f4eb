/*
 * Holds the ΔΔCt rows per sample and detector, starting empty.
 */
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class RqResult
    {
        public List<RqSdResult> SdResults { get; set; } = new List<RqSdResult>();
    }
}
