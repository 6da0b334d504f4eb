/*
 * Edits one assay's Ct analysis setting, a threshold and a baseline that can each be manual or
 * automatic, through a deep copy, and writes the edits back to the original on Save. Getters and
 * setters work on the copy. Every setter also raises notifications for the text properties, which
 * show either the number or a localized automatic label. DisplayName looks the assay up in the
 * experiment, so it needs the constructor that takes an experiment. HasChanged compares the whole
 * copy with the original.
 */
using System;
using System.Linq;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Commons.Extension;

namespace PellaRa.BridaRa.View.Models.ViewModels.Analysis
{
    public class DetectorCtAnalysisSettingViewModel : ViewModelBase
    {
        private CtAssayAnalysisSetting detectorCtAnalysisSetting;
        private CtAssayAnalysisSetting detectorCtAnalysisSettingBackUp;

        private Experiment experiment;

        public DetectorCtAnalysisSettingViewModel(CtAssayAnalysisSetting setting)
        {            
            // Rounding happens on the original before cloning, so both start equal and the
            // rounding alone never shows as a change. A threshold of 0.12345 becomes 0.12 in the
            // original itself.
            setting.Threshold = Math.Round(setting.Threshold,2);
            detectorCtAnalysisSetting = setting.DeepClone();            
            detectorCtAnalysisSettingBackUp = setting;            
        }

        /// <summary>
        /// DisplayName reads experiment, and only this constructor sets it.
        /// </summary>
        public DetectorCtAnalysisSettingViewModel(Experiment exp, CtAssayAnalysisSetting setting)
            : this(setting)
        {            
            experiment = exp;
        }

        /// <summary>
        /// Only these five fields are copied back; DetectorName and ChannelIndex have no setters
        /// and stay as they were.
        /// </summary>
        public void Save()
        {
            detectorCtAnalysisSettingBackUp.AutomaticBaseline = AutomaticBaseline;
            detectorCtAnalysisSettingBackUp.AutomaticThreshold = AutomaticThreshold;
            detectorCtAnalysisSettingBackUp.BaselineEnd = BaselineEnd;
            detectorCtAnalysisSettingBackUp.BaselineStart = BaselineStart;
            detectorCtAnalysisSettingBackUp.Threshold = Threshold;
        }

        public string DetectorName 
        {
            get 
            {
                return this.detectorCtAnalysisSetting.DetectorName;
            }
        }

        public string DisplayName
        {
            get
            {    
                // First throws InvalidOperationException when no detector has this name, or when
                // that detector has no assay on this channel.
                return experiment.Detector_Collection.First(d => d.Name == DetectorName).Assays.First(a => a.ChannelIndex == ChannelIndex).GetDisplayString();
            }
        }

        public byte ChannelIndex 
        {
            get 
            {
                return this.detectorCtAnalysisSetting.ChannelIndex;            
            }
        }

        public bool AutomaticThreshold 
        { 
            get 
            {
                return this.detectorCtAnalysisSetting.AutomaticThreshold;
            }
            set 
            { 
                detectorCtAnalysisSetting.AutomaticThreshold = value;
                // ThresholdText depends on both AutomaticThreshold and Threshold, so both setters
                // notify it.
                OnPropertyChanged("ThresholdText");
                OnPropertyChanged("AutomaticThreshold");
            }
        }

        public double Threshold 
        {
            get 
            {
                return this.detectorCtAnalysisSetting.Threshold;
            }
            set 
            {
                detectorCtAnalysisSetting.Threshold = value;
                OnPropertyChanged("ThresholdText");
                OnPropertyChanged("Threshold");
            }
        }

        public string ThresholdText 
        {
            get 
            {
                // While automatic, the localized label is shown; the stored Threshold is kept but
                // not displayed.
                if (AutomaticThreshold)
                    return I18nHelper.GetMessage("AnalysisSettingWindow.Auto");
                else
                    return Threshold.ToString();
            }
        }

        public bool AutomaticBaseline 
        {
            get 
            {
                return this.detectorCtAnalysisSetting.AutomaticBaseline;
            }

            set 
            {
                detectorCtAnalysisSetting.AutomaticBaseline = value;
                // AutomaticBaseline drives both baseline texts, so both are notified along with
                // the flag. WellBaselineSettingViewModel listens for the AutomaticBaseline,
                // BaselineStart and BaselineEnd names raised here.
                OnPropertyChanged("BaselineEndText");
                OnPropertyChanged("BaselineStartText");
                OnPropertyChanged("AutomaticBaseline");
            }
        }

        public string BaselineStartText 
        {
            get 
            {
                if (AutomaticBaseline)
                    return I18nHelper.GetMessage("AnalysisSettingWindow.Auto");
                else
                    return BaselineStart.ToString();
            }
        }
        
        public string BaselineEndText 
        {
            get 
            {
                if (AutomaticBaseline)
                    return I18nHelper.GetMessage("AnalysisSettingWindow.Auto");
                else
                    return BaselineEnd.ToString();
            }
        }

        public int BaselineStart
        {
            get 
            {
                return this.detectorCtAnalysisSetting.BaselineStart;
            }

            set 
            {
                detectorCtAnalysisSetting.BaselineStart = value;
                OnPropertyChanged("BaselineStartText");
                OnPropertyChanged("BaselineStart");
            }
        }        

        public int BaselineEnd
        {
            get 
            {
                return this.detectorCtAnalysisSetting.BaselineEnd;
            }

            set 
            {
                detectorCtAnalysisSetting.BaselineEnd = value;
                OnPropertyChanged("BaselineEndText");
                OnPropertyChanged("BaselineEnd");
            }
        }

        public bool HasChanged()
        {
            // Compares the edited copy with the original; Save makes the five editable fields
            // equal again.
            return !this.detectorCtAnalysisSetting.AreEqual(detectorCtAnalysisSettingBackUp);            
        }
    }


    
}
