/*
 * Named border line styles whose members carry fixed, non-sequential integer codes; casting to int
 * yields exactly these numbers.
 */
namespace PellaRa.BridaRa.View.Commons.Util
{
    public enum BorderLineStyle
    {
        Continuous = 1,         //连续一条线
        Dash = -4115,           //虚线
        DashDot = 4,
        DashDotDot = 5,
        Dot = -4118,            //圆点
        Double = -4119,         //双线
        SlantDashDot = 13,
        None = -4142            //没有边线
    }
}
