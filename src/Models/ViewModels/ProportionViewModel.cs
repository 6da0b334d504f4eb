/*
 * Wraps a single ProportionSet for editing. The constructor keeps the passed set and edits a deep
 * clone. The P1 to P4 setters write to the clone and notify only when the value changes. Pname is
 * a display label that the owning collection assigns.
 */
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class ProportionViewModel : ViewModelBase
    {
        /// <summary>
        ///  单个 ProportionSet 
        /// </summary>
        public ProportionSet PsetInfo { get; private set; }

        /// <summary>
        /// Holds the original ProportionSet passed to the constructor; edits made here never reach
        /// it.
        /// </summary>
        public ProportionSet PMTInfoBackup;

        public ProportionViewModel(ProportionSet proportionSet)
        {
            PMTInfoBackup = proportionSet;
            PsetInfo = proportionSet.DeepClone();
        }

        private string _Pname;
        /// <summary>
        /// 通道名序号
        /// </summary>
        public string Pname
        {
            get { return _Pname; }
            set
            {
                // Unlike P1 to P4, this setter raises no change notification.
                if (_Pname != value)
                {
                    _Pname = value;
                }
            }
        }

        public double P1
        { get { return PsetInfo.P1; } set { if (PsetInfo.P1 != value) { PsetInfo.P1 = value; OnPropertyChanged("P1"); } } }

        public double P2
        { get { return PsetInfo.P2; } set { if (PsetInfo.P2 != value) { PsetInfo.P2 = value; OnPropertyChanged("P2"); } } }

        public double P3
        { get { return PsetInfo.P3; } set { if (PsetInfo.P3 != value) { PsetInfo.P3 = value; OnPropertyChanged("P3"); } } }

        public double P4
        { get { return PsetInfo.P4; } set { if (PsetInfo.P4 != value) { PsetInfo.P4 = value; OnPropertyChanged("P4"); } } }
    }
}
