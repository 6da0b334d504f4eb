/*
 * Wraps an imported standard-curve assay as an entry in a list of choices, exposing its id and
 * display text. The parameterless form has no assay: its AssayId is 0 and its DisplayName is the
 * text set in that constructor.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Commons.Extension;

namespace PellaRa.BridaRa.View.Models.ViewModels.Analysis
{
    public class ImportedStdCurveAssayViewModel : ViewModelBase
    {
        public ImportedStdCurveAssay ImportedAssay { get; private set; }

        public ImportedStdCurveAssayViewModel()
        {
            _displayName = "";
        }

        string _displayName;

        /// <summary>
        /// This constructor leaves _displayName null, so DisplayName is built from the assay's
        /// detector, assay and dye names.
        /// </summary>
        public ImportedStdCurveAssayViewModel(ImportedStdCurveAssay importedAssay)
        {
            this.ImportedAssay = importedAssay;
        }

        public short AssayId
        {
            get
            {
                if (ImportedAssay != null) return ImportedAssay.AssayId;
                else
                    return 0;
            }
        }

        public string DisplayName
        {
            get
            {
                // A non-null _displayName takes precedence, and only instances from the
                // parameterless constructor have one.
                if (_displayName != null)
                {
                    return _displayName;
                }
                else
                {
                    var assay = ImportedAssay;
                    return AssayExtension.GetDisplayString(assay.DetectorName, assay.AssayName, assay.DyeName);
                }
            }
        }

    }
}
