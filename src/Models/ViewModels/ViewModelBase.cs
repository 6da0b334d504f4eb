/*
 * Base for view models: OnPropertyChanged raises PropertyChanged for a named property, and
 * CheckPropertyChanged stores a new value through ref and raises only when object.Equals says it
 * differs, returning whether it did.
 */
using System.ComponentModel;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public abstract class ViewModelBase : INotifyPropertyChanged, IViewModel
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool CheckPropertyChanged<T>(string propertyName, ref T oldValue, T newValue)
        {
            if (!object.Equals(oldValue, newValue))
            {
                oldValue = newValue;
                OnPropertyChanged(propertyName);
                return true;
            }
            return false;
        }


    }
}
