using System.Drawing;

namespace PellaRa.BridaRa.Services
{
    public static class ColorTables
    {
        /// <summary>
        /// Twelve distinct colours, taken in turn.
        /// </summary>
        private static readonly Color[] Colors =
        {
            Color.FromArgb(31, 119, 180), Color.FromArgb(255, 127, 14), Color.FromArgb(44, 160, 44),
            Color.FromArgb(214, 39, 40), Color.FromArgb(148, 103, 189), Color.FromArgb(140, 86, 75),
            Color.FromArgb(227, 119, 194), Color.FromArgb(127, 127, 127), Color.FromArgb(188, 189, 34),
            Color.FromArgb(23, 190, 207), Color.FromArgb(0, 0, 128), Color.FromArgb(128, 128, 0)
        };

        /// <summary>
        /// The display colour of a well: the table's colours in turn, so neighbouring wells
        /// differ.
        /// </summary>
        public static Color GetWellColor(int wellIndex)
        {
            return Colors[wellIndex % Colors.Length];
        }
    }
}
