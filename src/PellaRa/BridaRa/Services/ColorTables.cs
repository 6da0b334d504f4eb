using System;
using System.Drawing;

namespace PellaRa.BridaRa.Services
{
    public static class ColorTables
    {
        /// <summary>
        /// The display colour of a well.
        /// </summary>
        public static Color GetWellColor(int wellIndex)
        {
            throw new NotImplementedException();
        }
    }
}
