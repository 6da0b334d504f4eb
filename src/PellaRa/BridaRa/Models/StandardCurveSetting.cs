/*
 * Decides whether standard curves use imported settings and holds the imported and used assays. A
 * copy rebuilds both lists, and a comparison checks them item by item.
 */
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    public class StandardCurveSetting
    {
        public bool IsUsedImportedSetting { get; set; }

        public ImportedStdCurveSetting ImportedSetting { get; set; } = new ImportedStdCurveSetting();

        public StandardCurveSetting DeepClone()
        {
            // Starting from a new instance gives the copy its own ImportedSetting, so adding to
            // its lists leaves this setting unchanged.
            var clone = new StandardCurveSetting { IsUsedImportedSetting = IsUsedImportedSetting };
            // Imported assays are copied field by field, through their four values.
            clone.ImportedSetting.ImportedAssays.AddRange(ImportedSetting.ImportedAssays.Select(a => new ImportedStdCurveAssay
            {
                AssayId = a.AssayId, DetectorName = a.DetectorName, AssayName = a.AssayName, DyeName = a.DyeName
            }));
            clone.ImportedSetting.UsedAssays.AddRange(ImportedSetting.UsedAssays.Select(a => a.DeepClone()));
            return clone;
        }

        public bool AreEqual(StandardCurveSetting other)
        {
            // Imported assays match on id, detector, name and dye; used assays match on detector,
            // name, channel and imported id.
            return other != null && IsUsedImportedSetting == other.IsUsedImportedSetting
                && ModelCompare.Items(ImportedSetting.ImportedAssays, other.ImportedSetting.ImportedAssays, (a, b) => a.AssayId == b.AssayId
                    && a.DetectorName == b.DetectorName && a.AssayName == b.AssayName && a.DyeName == b.DyeName)
                && ModelCompare.Items(ImportedSetting.UsedAssays, other.ImportedSetting.UsedAssays, (a, b) => a.DetectorName == b.DetectorName
                    && a.AssayName == b.AssayName && a.ChannelIndex == b.ChannelIndex && a.ImportedAssayId == b.ImportedAssayId);
        }
    }
}
