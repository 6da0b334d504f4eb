/*
 * Event data holding the selected items; the list passed in is kept by reference rather than
 * copied.
 */
using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.View.Models.Events
{
    public class SelectedEventArgs<T> : EventArgs
    {
        private List<T> _newValue;

        public SelectedEventArgs(List<T> newValue)
        {
            this._newValue = newValue;
        }


        public List<T> SelectedItems
        {
            get
            {
                return _newValue;
            }
        }
    }
}
