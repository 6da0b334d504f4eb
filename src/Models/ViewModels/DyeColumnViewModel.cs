/*
 * Exposes a Dye model to the UI, writing name and channel edits straight through to that model.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.ViewModels;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class DyeColumnViewModel : ViewModelBase
    {
        public readonly Dye Model;

        public DyeColumnViewModel(Dye column)
        {
            this.Model = column;
        }

        public string Name
        {
            get
            {
                return Model.Name;
            }
            set
            {
                if (Model.Name != value)
                {
                    Model.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }


        public int Channel
        {
            get
            {
                return Model.Channel;
            }
            set
            {
                if (Model.Channel != value)
                {
                    // The int is narrowed to byte. In the default unchecked context, values above
                    // 255 wrap, e.g. 256 is stored as 0.
                    Model.Channel = (byte)value;
                    OnPropertyChanged("Channel");
                }
            }
        }

       
        public bool IsCustom { get { return Model.IsCustom; } }

        /// <summary>
        /// Label for the dye's origin, derived from IsCustom.
        /// </summary>
        public string Creation{get{return Model.IsCustom ? "Custom" : "Default"; }}

    }
}
