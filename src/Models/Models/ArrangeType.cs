/*
 * Layout direction: Horizontal is 0, Vertical is 1.
 */
namespace PellaRa.BridaRa.View.Models.Models
{
    public enum ArrangeType
    {
        Horizontal = 0,
        Vertical = 1
    }
}
