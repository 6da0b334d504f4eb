/*
 * Holds one named value for binding together with the DataRow it belongs to.
 */
using System.Data;
using PellaRa.BridaRa.View.ViewModels;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class DataTableFiledWrapWiewModel : ViewModelBase
    {
        private string _key;
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        private object _Value;
        public object Value
        {
            get { return _Value; }
            // Raises PropertyChanged on every assignment, using Key as the property name. Key
            // should therefore be set before Value changes.
            set
            { 
                _Value = value;
                OnPropertyChanged(this.Key);
            }
        }


        public DataRow MainRow { get; set; }
    }

}
