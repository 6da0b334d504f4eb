/*
 * Position within a sequence: First 0, Middle 1, Last 2.
 */
namespace PellaRa.BridaRa.View.Models.Models
{
    public enum ItemPosition
    {
        First = 0,
        Middle = 1,
        Last = 2

    }
}
