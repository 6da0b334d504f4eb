namespace PellaRa.BridaRa.View.Commons.Util
{
    public enum Align//Range
    {
        /// <summary>
        /// The non-zero values are Excel's own alignment constants; keep them unchanged.
        /// </summary>
        None = 0,//默认
        AlignTop = -4160,//上
        AlignBottom = -4107,//下
        AlignCenter = -4108,//中
        AlignDistributed = -4117,//分散
        AlginJustify =-4130
    }
}
