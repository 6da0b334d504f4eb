/*
 * Wraps a detector display entry as a checkable item for assay selection, raising change
 * notification only when the checked state actually flips.
 */
using PellaRa.BridaRa.View.ViewModels;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class AssaySelectViewModel : ViewModelBase
    {
        private bool _IsChecked;
        public bool IsChecked
        {
            get
            {
                return _IsChecked;
            }
            set
            {
                if (_IsChecked == value)
                {
                    return;
                }
                _IsChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Private backing auto-property; the public Assay property and the constructor both go
        /// through it.
        /// </summary>
        DetectorDisplayViewModels assay {set;get;}
        public DetectorDisplayViewModels Assay
        {
            set { assay = value; }
            get { return assay; }
        }

        public DetectorSelectViewModel DetectorSelectViewModel { get; set; }

        public AssaySelectViewModel(DetectorDisplayViewModels ddvm)
        {
            this.assay = ddvm;
        }

        /// <summary>
        /// One-based channel number derived from the zero-based ChannelIndex, e.g. index 0 gives 1.
        /// </summary>
        public int Channel
        {
            get { return Assay.Assay.ChannelIndex+1; }
        }
    }
}
