/*
 * Pairs one imported standard-curve usage record with the experiment assay it applies to. A row
 * can then show the assay and let the user pick which imported assay feeds it.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Commons.Extension;

namespace PellaRa.BridaRa.View.Models.ViewModels.Analysis
{
    public class ImportedStdCurveUsedAssayViewModel : ViewModelBase
    {
        public ImportedStdCurveUsedAssay ImportedUsedAssay { get; private set; }
        public Assay Assay { get; private set; }

        public ImportedStdCurveUsedAssayViewModel(ImportedStdCurveUsedAssay importedUsedAssay, Assay assay)
        {
            this.ImportedUsedAssay = importedUsedAssay;
            this.Assay = assay;
        }

        public string DisplayName 
        {
            get
            {
                return Assay.GetDisplayString();
            }
        }

        public short ImportedAssayId 
        {
            get
            {
                return ImportedUsedAssay.ImportedAssayId;
            }
            // Writes straight into the wrapped record and raises no change notification; the
            // owner's Save copies these records into the original setting.
            set
            {
                ImportedUsedAssay.ImportedAssayId = value;
            }
        }
    }
}
