/*
 * Event data holding a list of added items; it stores the caller's list reference, so later
 * changes to that list show through AddedItems.
 */
using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.View.Models.Events
{
    public class AddedEventArgs<T> : EventArgs
    {
        private List<T> _addedItems;

        public AddedEventArgs(List<T> addItems)
        {
            this._addedItems = addItems;
        }

        public List<T> AddedItems
        {
            get
            {
                return _addedItems;
            }
        }
    }
}
