/*
 * Lets a caller set the open dialog's starting folder before it shows.
 */
namespace PellaRa.BridaRa.Services
{
    public interface IOpenFileDlgInitializer
    {
        string InitialDirectory { set; }
    }
}
