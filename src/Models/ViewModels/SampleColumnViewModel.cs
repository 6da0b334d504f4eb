/*
 * Exposes a ColumnDef to the UI and writes changes directly to it. Name edits the model's name,
 * while Text reads and writes its localized name through GetLocalizedName and SetLocalizedName.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.ViewModels;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class SampleColumnViewModel : ViewModelBase
    {
        public readonly ColumnDef Model;

        public SampleColumnViewModel(ColumnDef column)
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

        public string Text
        {
            get
            {
                return Model.GetLocalizedName();
            }
            set
            {
                // Compared against the current localized text, so assigning the same text neither
                // writes nor notifies.
                if (Model.GetLocalizedName() != value)
                {
                    Model.SetLocalizedName(value);
                    OnPropertyChanged("Text");
                }
            }
        }

        /// <summary>
        /// Fixed values: Creation always returns null, and Deleted always reads false and ignores
        /// writes.
        /// </summary>
        public string Creation { get { return null; } }

        public bool Deleted { get { return false; } set { } }
    }
}
