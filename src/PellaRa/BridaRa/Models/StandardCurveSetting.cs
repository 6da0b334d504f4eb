using System;

namespace PellaRa.BridaRa.Models
{
    public class StandardCurveSetting
    {
        public bool IsUsedImportedSetting { get; set; }

        public ImportedStdCurveSetting ImportedSetting { get; set; } = new ImportedStdCurveSetting();

        public StandardCurveSetting DeepClone()
        {
            throw new NotImplementedException();
        }

        public bool AreEqual(StandardCurveSetting other)
        {
            throw new NotImplementedException();
        }
    }
}
