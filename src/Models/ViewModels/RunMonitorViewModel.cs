/*
 * Groups the runtime and run information view models passed to its constructor into one object for
 * the run monitor view; neither can be replaced afterwards, and no change notifications are raised
 * here.
 */
namespace PellaRa.BridaRa.View.Models.ViewModels
{
    /// <summary>
    /// 运行状态监控
    /// </summary>
    public class RunMonitorViewModel : ViewModelBase
    {
        private RuntimeInfoViewModel rtivm;
        private RunInfoViewModel rivm;

        public RuntimeInfoViewModel RuntimeInfoViewModel
        {
            get { return rtivm; }
        }

        public RunInfoViewModel RunInfoViewModel
        {
            get { return rivm; }
        }

        /// <summary>
        /// 默认构造
        /// </summary>
        /// <param name="rti"></param>
        /// <param name="ri"></param>
        public RunMonitorViewModel(RuntimeInfoViewModel rti, RunInfoViewModel ri)
        {
            rtivm = rti;
            rivm = ri;
        }
    }
}
