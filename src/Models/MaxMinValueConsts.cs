/*
 * Holds a plain instrument status record and a set of fixed numeric limits for the view layer.
 */
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.View.Models
{
    public class InstrumentInfo
    {
        public string SerialNo { get; set; }

        public int RunMinutes { get; set; }

        public string PortName { get; set; }

        public bool IsRunning { get; set; }

        public string FirmwareVersion { get; set; }
    }


    /// <summary>
    /// Static readonly fields are read at run time rather than inlined into callers as const values
    /// would be.
    /// </summary>
    public static class MaxMinValueConsts
    {
        public static readonly int AgeMax = 150;
        public static readonly int AgeMin = 1;

	    public static readonly int MaxTargetDisplayCount = 32;

        /// <summary>
        /// 最高温度105
        /// </summary>
        public static readonly double MaxTempValue = 105;
        /// <summary>
        /// Together with MaxTempValue this bounds temperatures to the range 4 through 105.
        /// </summary>
        public static readonly double MinTempValue = 4;

        /// <summary>
        /// 最大添加样品行数
        /// </summary>
        public static readonly int MaxSampleAddCount = 96;


    }


}
