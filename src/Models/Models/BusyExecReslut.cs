namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// 忙 実行して結果を返して
    /// </summary>
    public class BusyExecReslut<T>
    {
        /// <summary>
        ///　顕著な結果
        /// </summary>
        public T Result { get; set; }
    }
}
