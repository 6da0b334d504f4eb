/*
 * Bridges a RenderSetting's stored back colour and WPF colours: the getter and the setter each
 * convert through ColorHelper, so callers only handle System.Windows.Media.Color.
 */
using System.Windows.Media;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Commons.Util;

namespace PellaRa.BridaRa.View.Commons.Extension
{
    /// <summary>
    /// The render setting's back colour as a WPF colour.
    /// </summary>
    public static class RenderSettingExtension
    {
        public static Color GetBackColor(this RenderSetting rs)
        {
            return ColorHelper.DrawingColor2MediaColor(rs.BackColor);
        }

        public static void SetBackColor(this RenderSetting rs, Color c)
        {
            rs.BackColor = ColorHelper.MediaColor2DrawingColor(c);
        }
    }
}
