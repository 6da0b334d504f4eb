/*
 * Read-only view model wrapping an OperatorLog for display: each property reads the log at the
 * time it is accessed, and the operator type is shown as localized enum text.
 */
using PellaRa.BridaRa.Services;
using PellaRa.BridaRa.View.Models.ViewModels;

namespace PellaRa.BridaRa.View.ViewModels
{
    public class AppLogModel : ViewModelBase
    {
        public AppLogModel(OperatorLog log)
        {
            operatorLog = log;
        }
        public OperatorLog operatorLog { get; set; }
        
        public string UserName
        {
            get => operatorLog.UserName;
        }
        public string LogTime
        {
            // Returns the same StartTime value as the StartTime property.
            get => operatorLog.StartTime;
        }

        public string Result
        {
            get => operatorLog.OperatorItem;
        }

        public string Operator
        {
            // Converts the stored operator type to text and parses it as an OperatorType member
            // before localizing it.
            get => I18nHelper.GetEnumText((OperatorType)System.Enum.Parse(typeof(OperatorType), operatorLog.OperatorType.ToString()));
        }

        public string StartTime
        {
            get => operatorLog.StartTime;
        }
        public string EndTime
        {
            get => operatorLog.EndTime;
        }
    }
}
