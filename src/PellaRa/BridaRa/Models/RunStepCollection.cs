using System.Collections.ObjectModel;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The steps of a stage; a step added here points back at that stage.
    /// </summary>
    public class RunStepCollection : Collection<RunStep>
    {
        private readonly RunStage _stage;

        public RunStepCollection(RunStage stage)
        {
            _stage = stage;
        }

        protected override void InsertItem(int index, RunStep item)
        {
            item.Stage = _stage;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, RunStep item)
        {
            item.Stage = _stage;
            base.SetItem(index, item);
        }
    }
}
