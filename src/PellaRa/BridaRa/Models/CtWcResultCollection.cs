/*
 * A plain list of per-well, per-channel Ct results.
 */
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class CtWcResultCollection : List<CtWcResult>
    {
    }
}
