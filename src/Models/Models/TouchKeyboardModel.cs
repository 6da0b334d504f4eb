/*
 * Holds one bindable flag for showing the touch keyboard. It is true by default unless the
 * constructor is given a value.
 */
using System.ComponentModel;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// タッチキーボードのモデル
    /// </summary>
    public class TouchKeyboardModel : INotifyPropertyChanged
    {
        public TouchKeyboardModel(bool isShowKeyborad)
        {
            _isShowKeyboard = isShowKeyborad;
        }

        public TouchKeyboardModel()
        {

        }

        private bool _isShowKeyboard = true;

        public bool IsShowKeyboard
        {
            get { return _isShowKeyboard; }
            // Notifies on every assignment, even when the value is unchanged.
            set { _isShowKeyboard = value; OnPropertyChanged("IsShowKeyboard"); }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
