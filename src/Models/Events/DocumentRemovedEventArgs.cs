/*
 * Event data naming the PcrDocument being removed; Document is virtual, so a subclass can supply
 * it differently.
 */
using System;
using PellaRa.BridaRa.View.Models.Models;

namespace PellaRa.BridaRa.View.Models.Events
{
    public class DocumentRemovedEventArgs : EventArgs
    {
        private PcrDocument _Document;

        public DocumentRemovedEventArgs(PcrDocument doc)
        {
            _Document = doc;
        }

        public virtual PcrDocument Document
        {
            get { return _Document; }
        }

    }
}
