/*
 * Border choices with integer codes: 0 for None, 1 for AllBorder, 2 for BorderOutside.
 */
namespace PellaRa.BridaRa.View.Commons.Util
{
    public enum BorderType
    {
        BorderOutside = 2,
        AllBorder = 1,
        None = 0
    }
}
