/*
 * Disabled states of a user, stored as numbers: IsDisable (1) marks the user as disabled.
 */
namespace PellaRa.BridaRa.Services
{
    public enum UserDisabled
    {
        Disable = 0,
        IsDisable = 1
    }
}
