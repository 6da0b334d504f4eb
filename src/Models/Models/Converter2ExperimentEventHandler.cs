/*
 * Handler taking only the event data, with no sender argument.
 */
using PellaRa.BridaRa.View.Models.Events;

namespace PellaRa.BridaRa.View.Models.Models
{
    public delegate void Converter2ExperimentEventHandler(Converter2ExpEventArgs e);
}
