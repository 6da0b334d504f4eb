/*
 * Event data carrying no fields; it signals only that the event occurred.
 */
using System;

namespace PellaRa.BridaRa.View.Models.Events
{
    public class Converter2ExpEventArgs : EventArgs
    {
        public Converter2ExpEventArgs()
        {
          
        }
    }
}
