/*
 * Lists four permission items, from running experiments to managing users.
 */
namespace PellaRa.BridaRa.Models
{
    public enum PermissionItems
    {
        RunExperiment,
        EditExperiment,
        ExportData,
        ManageUsers
    }
}
