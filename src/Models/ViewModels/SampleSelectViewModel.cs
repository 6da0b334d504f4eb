/*
 * Wraps a SampleViewModel for a checkable selection list. It adds a three-state check flag, which
 * starts false, and a display name set by the caller, and it passes colour, ID and name through
 * from the wrapped sample.
 */
using PellaRa.BridaRa.View.Commons.Extension;
using System.Windows.Media;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class SampleSelectViewModel : ViewModelBase
    { 
        public bool?  IsChecked
        {
            get
            {
                return _IsChecked;
            }
            set
            {
                // Always raises, even when the value is unchanged.
                _IsChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        private SampleViewModel _sample;
        private bool? _IsChecked = false;
        private string _displayName;
        public SampleSelectViewModel(SampleViewModel sv)
        {
            Sample = sv;
        }



        public SampleViewModel Sample
        {
            get { return _sample; }
            set
            {
                _sample = value;
                OnPropertyChanged("Sample");
            }
        }


        /// <summary>
        /// The pass-through properties raise nothing themselves; only replacing Sample raises
        /// "Sample".
        /// </summary>
        public Color Color
        {
            get { return Sample.Color; }
        }

        public string SampleId
        {
            get
            {
                return Sample.SampleId;
            }
        }

        public string SampleName
        {
            get { return Sample.SampleName; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                _displayName = value;
                OnPropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// Shows the ID alone when the name is null or empty; otherwise shows the ID followed by
        /// the name in parentheses, e.g. "S1(Blood)".
        /// </summary>
        public string ReferenceSampleDisplay
        {
            get
            {
                if (string.IsNullOrEmpty(_sample.SampleName)) return _sample.SampleId;
                return _sample.SampleId + "(" + _sample.SampleName + ")";
            }
        }
    }
}
