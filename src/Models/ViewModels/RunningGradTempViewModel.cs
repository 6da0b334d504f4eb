/*
 * Display data for one gradient temperature marker. BackgroundBrush builds a new SolidColorBrush
 * from Color on each read, and no property raises change notifications.
 */
using System.Windows.Media;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class RunningGradTempViewModel
    {
        public Color Color { get; set; }

        public Brush BackgroundBrush
        {
            get
            {
                return new SolidColorBrush(Color);
            }
        }

        public int Index { get; set; }

        public double Temp { get; set; }

        public double CircleSize { get; set; }
    }
}
