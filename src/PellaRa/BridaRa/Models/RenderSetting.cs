using System.Drawing;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// How an assay or sample is drawn.
    /// </summary>
    public class RenderSetting
    {
        public Color BackColor { get; set; }
    }
}
