using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Loads and saves the sample columns' pick lists.
    /// </summary>
    public static class SelectableColumnHelper
    {
        public static IList<SelectableColumn> Load()
        {
            throw new NotImplementedException();
        }

        public static void Save(IList<SelectableColumn> columns)
        {
            throw new NotImplementedException();
        }
    }
}
