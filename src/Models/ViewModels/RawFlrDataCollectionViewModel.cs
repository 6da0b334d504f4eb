/*
 * Copies a sequence of RawFlrData items into an observable collection in enumeration order, so a
 * view can bind to them and see later additions or removals.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    /// <summary>
    /// RawFlrDataCollection
    /// </summary>
    public class RawFlrDataCollectionViewModel : ObservableCollection<RawFlrData>
    {
        public RawFlrDataCollectionViewModel(IEnumerable<RawFlrData> flrList)
        {
            foreach (var raw in flrList)
            {
                base.Add(raw);
            }
        }
    }
}
