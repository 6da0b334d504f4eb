/*
 * Holds the open PcrDocument objects and tracks the current one. Adding and inserting ignore an
 * instance that is already present. A single-item removal raises CollectionChanged, and the
 * handler subscribed in the constructor raises DocumentRemoved and then disposes the document, so
 * handlers see it before disposal. Current raises PropertyChanged and then CurrentChanged, only
 * when a different document is assigned. Removing the current document does not clear Current.
 */
using PellaRa.BridaRa.View.Models.Events;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Threading;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// The overridden PropertyChanged event routes subscribers to ObservableCollection's own event.
    /// </summary>
    public class PcrDocumentCollection : ObservableCollection<PcrDocument>, INotifyPropertyChanged
    {

        public PcrDocumentCollection()
        {
            this.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(PcrDocumentCollection_CollectionChanged);
        }

        /// <summary>
        ///　今の文書
        /// </summary>
        public PcrDocument Current
        {
            get
            {
                return _Current;
            }
            set
            {
                // Reference comparison: assigning the same document raises nothing.
                if (_Current == value) return;
                _Current = value;
                OnPropertyChanged("Current");
                OnCurrentChanged();
            }
        }

        private PcrDocument _Current;

        /// <summary>
        /// と加文書
        /// </summary>
        /// <param name="document"></param>
        public void AddPcrDocument(PcrDocument document)
        {
            // An instance already present is ignored, so each document appears at most once.
            if (!this.Contains(document)) this.Add(document);
        }

        /// <summary>
        /// 　秩序ある挿入文書
        /// </summary>
        /// <param name="document"></param>
        /// <param name="index"></param>
        public void InsertPcrDocument(PcrDocument document, int index)
        {
            // Duplicates are ignored the same way. Insert throws ArgumentOutOfRangeException for
            // an index below 0 or above Count.
            if (!this.Contains(document)) this.Insert(index, document);
        }

        /// <summary>
        /// 文書番号をつまんで文書を捜す
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PcrDocument Find(string id)
        {
            // Linear search that returns the first match by string equality; a null id matches a
            // document whose Id is null.
            foreach (PcrDocument item in this)
            {
                if (item.Id == id) return item;
            }
            return null;
        }

        /// <summary>
        ///　文書を除いた
        /// </summary>
        /// <param name="document"></param>
        public void RemoveDocument(PcrDocument document)
        {
            if (this.Contains(document))
            {
                // Remove triggers the collection-changed handler, which announces and disposes.
                this.Remove(document);
            }
        }

        /// <summary>
        /// 文書番号をつまんで文書を除く
        /// </summary>
        /// <param name="id"></param>
        public void RemoveDocument(string id)
        {
            foreach (PcrDocument item in this)
            {
                if (item.Id == id)
                {
                    // Breaking right after Remove stops the enumeration before it moves on over
                    // the modified collection, which would throw.
                    this.Remove(item);
                    break;
                }
            }
        }


        private void PcrDocumentCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                // Only single-item removals are announced and disposed; Remove and RemoveAt each
                // report exactly one old item. Clear raises Reset instead of Remove, so cleared
                // documents are neither announced nor disposed.
                if (e.OldItems.Count == 1)
                {
                    PcrDocument doc = e.OldItems[0] as PcrDocument;
                    OnDocumentRemoved(doc);
                    // Dispose runs after the event, so DocumentRemoved handlers still see the
                    // navigator and the main page.
                    doc.Dispose();
                }
            }
        }

        /// <summary>
        ///　文書を除く
        /// </summary>
        public event DocumentRemovedEventHandler DocumentRemoved;

        public void OnDocumentRemoved(PcrDocument doc)
        {
            if (DocumentRemoved != null) DocumentRemoved(this, new DocumentRemovedEventArgs(doc));

        }

        /// <summary>
        ///　文書を変更する
        /// </summary>
        public event EventHandler CurrentChanged;
        protected void OnCurrentChanged()
        {
            if (CurrentChanged != null) CurrentChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscriptions go to the base event, which also raises the Count and indexer changes.
        /// </summary>
        protected override event PropertyChangedEventHandler PropertyChanged { add { base.PropertyChanged += value; } remove { base.PropertyChanged -= value; } }
        /// <summary>
        /// Going through the base puts Current on the same PropertyChanged event that carries the
        /// Count and indexer changes.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
    }
}
