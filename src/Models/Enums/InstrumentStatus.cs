/*
 * Connection and run states, numbered 0 to 5 in declaration order.
 */
namespace PellaRa.BridaRa.View.Models.Enums
{
    public enum InstrumentStatus
    {
        InitialState,
        ConnectedInstrument,
        ConnectedServer,
        Connected,
        DisConnected,
        Running
    }
}
