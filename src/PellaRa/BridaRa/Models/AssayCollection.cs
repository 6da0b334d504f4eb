using System.Collections.ObjectModel;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The assays of a detector; an assay added here points back at that detector.
    /// </summary>
    public class AssayCollection : Collection<Assay>
    {
        private readonly Detector _detector;

        public AssayCollection(Detector detector)
        {
            _detector = detector;
        }

        protected override void InsertItem(int index, Assay item)
        {
            item.Detector = _detector;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, Assay item)
        {
            item.Detector = _detector;
            base.SetItem(index, item);
        }
    }
}
