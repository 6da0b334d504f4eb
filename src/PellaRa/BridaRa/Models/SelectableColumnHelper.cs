using System.Collections.Generic;
using PellaRa.BridaRa.Services;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Loads and saves the sample columns' pick lists, kept in selectable-columns.json beside the
    /// settings.
    /// </summary>
    public static class SelectableColumnHelper
    {
        public static IList<SelectableColumn> Load()
        {
            return AppHelper.ReadSetting<List<SelectableColumn>>("selectable-columns.json") ?? new List<SelectableColumn>();
        }

        public static void Save(IList<SelectableColumn> columns)
        {
            AppHelper.WriteSetting("selectable-columns.json", columns);
        }
    }
}
