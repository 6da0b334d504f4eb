/*
 * Wraps a Sample for binding. The ID is read-only, while name and background-colour edits are
 * written into the Sample and its RenderSetting, each raising a change notification only when the
 * value differs.
 */
using PellaRa.BridaRa.Models;
using System.Windows.Media;
using System.Windows;
using PellaRa.BridaRa.View.Commons.Extension;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class SampleViewModel:ViewModelBase
    {
        Sample sample;
        public Sample Sample
        {
            get { return sample; }
            set
            {
                // Raises the names of the properties that read through the sample rather than
                // "Sample" itself. The constructor also uses this setter, and every getter
                // dereferences the sample, so it must be non-null.
                sample = value;
                OnPropertyChanged("SampleId");
                OnPropertyChanged("SampleName");
                OnPropertyChanged("Color");
            }
        }

        
        public SampleViewModel(Sample s)
        {
            Sample = s;
        }


        public string SampleId
        {
            get { return Sample.SampleId; }
        }

        public string SampleName
        {
            get { return Sample.SampleName; }
            set
            {
                if (Sample.SampleName == value) return;
                Sample.SampleName = value;
                OnPropertyChanged("SampleName");
            }
        }


        public Color Color
        {
            get { return Sample.RenderSetting.GetBackColor(); }
            set 
            {
                // Colours are compared by their text form, which carries alpha and all three
                // channels, so an equal colour skips the write and the notification.
                if (Sample.RenderSetting.GetBackColor().ToString() == value.ToString()) return;
                Sample.RenderSetting.SetBackColor(value);
                OnPropertyChanged("Color");
            }
        }
    }
}
