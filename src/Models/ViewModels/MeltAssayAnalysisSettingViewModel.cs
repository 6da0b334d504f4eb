/*
 * Edits one assay's melt analysis settings on a deep clone. IsChanged compares the clone with the
 * original through AreEqual, and AcceptChange copies eight values back. The MinTem and MaxTem
 * setters clamp each bound against the other, so edits made through them can never leave MinTem
 * above MaxTem.
 */
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class MeltAssayAnalysisSettingViewModel : ViewModelBase
    {
        private readonly MeltAssayAnalysisSetting _setting;
        private MeltAssayAnalysisSetting _editingSetting;
        public MeltAssayAnalysisSettingViewModel(MeltAssayAnalysisSetting setting)
        {
            _setting = setting;
            _editingSetting = setting.DeepClone();
        }

        public double MinTm
        {
            get
            {
                return _editingSetting.MinTm;
            }
            set
            {
                _editingSetting.MinTm = value;
                OnPropertyChanged("MinTm");
            }
        }
        public bool Used
        {
            get { return _editingSetting.Used; }
            set
            {
                _editingSetting.Used = value;
                OnPropertyChanged("Used");
            }
        }

        public double MaxWidth
        {
            get
            {
                return _editingSetting.MaxWidth;
            }
            set
            {
                _editingSetting.MaxWidth = value;
                OnPropertyChanged("MaxWidth");
            }
        }

        public double MinWidth
        {
            get
            {
                return _editingSetting.MinWidth;
            }
            set
            {
                _editingSetting.MinWidth = value;
                OnPropertyChanged("MinWidth");
            }
        }

        public double PeakSpace
        {
            get
            {
                return _editingSetting.PeakSpace;
            }
            set
            {
                _editingSetting.PeakSpace = value;
                OnPropertyChanged("PeakSpace");
            }
        }

        public double PeakCloseFactor
        {
            get
            {
                return _editingSetting.PeakCloseFactor;
            }
            set
            {
                _editingSetting.PeakCloseFactor = value;
                OnPropertyChanged("PeakCloseFactor");
            }
        }

        public double MinTem
        {
            get
            {
                return _editingSetting.MinTem;
            }
            set
            {
                // A minimum above the current maximum is lowered to it; for example, with MaxTem
                // 95, setting 100 stores 95. To widen the range upward, set MaxTem first.
                if (value > MaxTem)
                {
                    _editingSetting.MinTem = MaxTem;
                }
                else
                {
                    _editingSetting.MinTem = value;
                }
                OnPropertyChanged("MinTem");
            }
        }

        public double MaxTem
        {
            get
            {
                return _editingSetting.MaxTem;
            }
            set
            {
                // A maximum below the current minimum is raised to it; for example, with MinTem
                // 60, setting 50 stores 60.
                if (value < MinTem)
                {
                    _editingSetting.MaxTem = MinTem;
                }
                else
                {
                    _editingSetting.MaxTem = value;
                }
                OnPropertyChanged("MaxTem");
            }
        }

        public string DisplayName
        {
            get
            {
                // Falls back to the dye name only when the assay name is null or empty; a
                // whitespace-only name is shown as it stands.
                return string.Format("{0} - {1}"
                    , _setting.Assay.Detector.Name
                    , string.IsNullOrEmpty(_setting.Assay.Name)?_setting.Assay.DyeName : _setting.Assay.Name);
            }
        }

        public bool IsChanged()
        {
            return !_editingSetting.AreEqual(_setting);
        }

        /// <summary>
        /// Assigns the model directly, so the MinTem and MaxTem clamping in this class does not
        /// apply to this copy.
        /// </summary>
        public void AcceptChange()
        {
            _setting.MinTm = _editingSetting.MinTm;
            _setting.MaxWidth = _editingSetting.MaxWidth;
            _setting.MinWidth = _editingSetting.MinWidth;
            _setting.Used = _editingSetting.Used;
            _setting.PeakCloseFactor = _editingSetting.PeakCloseFactor;
            _setting.PeakSpace = _editingSetting.PeakSpace;
            _setting.MinTem = _editingSetting.MinTem;
            _setting.MaxTem = _editingSetting.MaxTem;
        }
    }
}
