/*
 * Edits one assay's HRM analysis settings on a deep clone, leaving the original untouched until
 * AcceptChange copies six values back. The four melt bounds are exposed as strings: while Used is
 * set, their getters return the localized "Auto" text instead of numbers. Their setters parse the
 * input and keep the previous value when parsing fails. IsChanged compares the clone with the
 * original through AreEqual.
 */
using PellaRa.BridaRa.Models;
using System;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class HRMAssayAnalysisSettingViewModel : ViewModelBase
    {
        private readonly HRMAssayAnalysisSetting _setting;
        private HRMAssayAnalysisSetting _editingSetting;
        public HRMAssayAnalysisSettingViewModel(HRMAssayAnalysisSetting setting)
        {
            _setting = setting;
            _editingSetting = setting.DeepClone();
        }

        public string PreMeltStart
        {
            get
            {
                if (Used)
                    return I18nHelper.GetMessage("AnalysisSettingWindow.Auto");
                return _editingSetting.PreMeltStart.ToString();
            }
            set
            {
                // double.Parse uses the current culture. Unparseable or null input keeps the old
                // value, and the notification still fires so the binding shows the stored number
                // again; for example, typing "abc" over 70 redisplays 70.
                try
                {
                    _editingSetting.PreMeltStart = double.Parse(value);
                }
                catch (Exception)
                {

                }
                OnPropertyChanged("PreMeltStart");
            }
        }
        public bool Used
        {
            get { return _editingSetting.Used; }
            // Used switches all four bound getters between "Auto" and numbers, so each one is
            // notified.
            set
            {
                _editingSetting.Used = value;
                OnPropertyChanged("Used");
                OnPropertyChanged("PreMeltStart");
                OnPropertyChanged("PreMeltStop");
                OnPropertyChanged("PostMeltStart");
                OnPropertyChanged("PostMeltStop");
            }
        }

        public string PreMeltStop
        {
            get
            {
                if (Used)
                    return I18nHelper.GetMessage("AnalysisSettingWindow.Auto");
                return _editingSetting.PreMeltStop.ToString();
            }
            set
            {
                try
                {
                    _editingSetting.PreMeltStop = double.Parse(value);
                }
                catch (Exception)
                {

                }
                OnPropertyChanged("PreMeltStop");
            }
        }

        public string PostMeltStart
        {
            get
            {
                if (Used)
                    return I18nHelper.GetMessage("AnalysisSettingWindow.Auto");
                return _editingSetting.PostMeltStart.ToString();
            }
            set
            {
                try
                {
                    _editingSetting.PostMeltStart = double.Parse(value);
                }
                catch (Exception)
                {

                }
                OnPropertyChanged("PostMeltStart");
            }
        }

        public string PostMeltStop
        {
            get
            {
                if (Used)
                    return I18nHelper.GetMessage("AnalysisSettingWindow.Auto");
                return _editingSetting.PostMeltStop.ToString();
            }
            set
            {
                try
                {
                    _editingSetting.PostMeltStop = double.Parse(value);
                }
                catch (Exception)
                {

                }
                OnPropertyChanged("PostMeltStop");
            }
        }

        public double Number
        {
            get
            {
                return _editingSetting.Number;
            }
            set
            {
                _editingSetting.Number = value;
                OnPropertyChanged("Number");
            }
        }

        /// <summary>
        /// Built from the original setting's assay, for example "D - FAM" for detector "D" and dye
        /// "FAM".
        /// </summary>
        public string DisplayName
        {
            get
            {
                return string.Format("{0} - {1}", _setting.Assay.Detector.Name, _setting.Assay.Dye.Name);
            }
        }

        public bool IsChanged()
        {
            return !_editingSetting.AreEqual(_setting);
        }

        /// <summary>
        /// Copies these six values from the editing clone onto the original. The clone stays the
        /// editing copy, so later edits continue from it.
        /// </summary>
        public void AcceptChange()
        {
            _setting.PreMeltStart = _editingSetting.PreMeltStart;
            _setting.PreMeltStop = _editingSetting.PreMeltStop;
            _setting.PostMeltStart = _editingSetting.PostMeltStart;
            _setting.PostMeltStop = _editingSetting.PostMeltStop;
            _setting.Number = _editingSetting.Number;
            _setting.Used = _editingSetting.Used;
        }
    }
}
