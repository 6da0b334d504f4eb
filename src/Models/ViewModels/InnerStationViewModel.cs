/*
 * Presents one InnerStationInfo record for editing. It keeps the passed record as a backup and
 * binds the UI to the result of DeepClone instead. The passed record is therefore not written by
 * this class.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.ViewModels;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class InnerStationViewModel : ViewModelBase
    {
       
        public InnerStationInfo InnerStationInfo { get; private set; }
        /// <summary>
        /// The object passed to the constructor; this class never modifies it.
        /// </summary>
        public InnerStationInfo InnerStationInfoBackup;


        public InnerStationViewModel(InnerStationInfo info)
        {
            InnerStationInfoBackup = info;
            // The object being edited. Channel and CurrentValue read from it and write to it.
            this.InnerStationInfo = info.DeepClone();
        }

        /// <summary>
        /// Display label held only in the view model. InnerStationViewModels sets it from the
        /// channel at creation, and it is not recomputed when Channel changes.
        /// </summary>
        private string _DisplayIndex;
        public string DisplayIndex
        {
            get
            {
                return _DisplayIndex;
            }
            set
            {
                if (this.DisplayIndex != value)
                {
                    _DisplayIndex = value;
                    this.OnPropertyChanged("DisplayIndex");
                }
            }
        }

        private int _Channel;
        public int Channel
        {
            get
            {
                return InnerStationInfo.Channel;
            }
            set
            {
                // Compares against the model rather than the private field, so notification fires
                // only when the model's value actually changes.
                if (InnerStationInfo.Channel != value)
                {
                    _Channel = value;
                    InnerStationInfo.Channel = value;
                    this.OnPropertyChanged("Channel");
                }
            }
        }
        
        private int _CurrentValue;
        public int CurrentValue
        {
            get
            {
                return InnerStationInfo.CurrentValue;
            }
            set
            {
                if (InnerStationInfo.CurrentValue != value)
                {
                    _CurrentValue = value;
                    InnerStationInfo.CurrentValue = value;
                    this.OnPropertyChanged("CurrentValue");
                }
            }
        }
    }
}
