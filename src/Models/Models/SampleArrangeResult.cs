/*
 * Carries a list of sample strings together with the ArrangeType used to arrange them.
 */
using System.Collections.Generic;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// 自動的にあらかじめ定められた方法によって
    /// </summary>
    public class SampleArrangeResult
    {
        public List<string> SampleList { get; set; }

        public ArrangeType ArrangeType { get; set; }
    }
}
