/*
 * Lets a caller set the save dialog's starting folder before it shows.
 */
namespace PellaRa.BridaRa.Services
{
    public interface ISaveFileDlgInitializer
    {
        string InitialDirectory { set; }
    }
}
