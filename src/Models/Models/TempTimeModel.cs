namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// 　グラフを表示に格納する記録温度
    /// </summary>
    public class TempTimeModel
    {
        /// <summary>
        /// 時間
        /// </summary>
        public int Time
        {
            get;
            set;
        }

        /// <summary>
        /// 　温度
        /// </summary>
        public double Value
        {
            get;
            set;
        }
    }
}
