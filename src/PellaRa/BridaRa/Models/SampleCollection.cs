/*
 * Holds samples as a plain list; wells refer to them by SampleId.
 */
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class SampleCollection : List<Sample>
    {
    }
}
