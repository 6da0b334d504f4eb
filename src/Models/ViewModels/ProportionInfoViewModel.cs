/*
 * Presents a ProportionCollection as a bindable list of ProportionViewModel items labelled F1, F2
 * and so on. The constructor edits a deep clone and keeps the caller's collection as the backup,
 * and each item clones its set again. HasChanged and Save both rebuild the working collection from
 * the items' edited sets in list order. HasChanged compares the rebuilt collection with the
 * backup. Save clears the backup and refills it with clones, which writes the edits into the
 * caller's collection.
 */
using System.Collections.ObjectModel;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class ProportionInfoViewModel : ObservableCollection<ProportionViewModel>
    {
        /// <summary>
        /// Proportion 集合
        /// </summary>
        public ProportionCollection ProportionCollection { get; private set; }

        /// <summary>
        /// Proportion 集合备份
        /// </summary>
        public ProportionCollection proportionCollectionBackup;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ptInfo">基础proportionCollection对象</param>
        public ProportionInfoViewModel(ProportionCollection ptInfo)
        {
            ProportionCollection = ptInfo.DeepClone();
            proportionCollectionBackup = ptInfo;

            //从 ProportionCollection 初始化 ProportionViewModel 集合
            for (int i = 0; i < ProportionCollection.Count; i++)
            {
                var proportionSet = ProportionCollection[i];
                ProportionViewModel proportionViewModel = new ProportionViewModel(proportionSet);
                // Labels are 1-based: the third set becomes "F3".
                proportionViewModel.Pname = "F" + (i + 1).ToString();
                this.Add(proportionViewModel);
            }
        }

        /// <summary>
        ///  调用 this当前ProportionInfoViewModel对象 是否发生更改 后更新 回传的ProportionCollection，用于SampleAddWindow的返回
        /// </summary>
        /// <returns></returns>
        public bool HasChanged()
        {
            resetProportionCollection();
            // Returns true when the rebuilt values differ from the backup, which is the caller's
            // original collection until Save runs.
            return !this.proportionCollectionBackup.AreEqual(this.ProportionCollection);
        }

        //<summary>
        // 用于Save() 调用
        // First, 重新计算 ProportionCollection 值序列
        // </summary>
        private void resetProportionCollection()
        {
            //更新 ProportionCollection
            ProportionCollection.Clear();
            foreach (var item in this)
            {
                // Takes each item's own edited copy, so unsaved edits are included in the
                // comparison.
                ProportionCollection.Add(item.PsetInfo);
            }
        }

        /// <summary>
        /// 供 SampleAddWindow 确认操作 调用
        /// </summary>
        public void Save()
        {
            resetProportionCollection();
            //执行前备份 proportionCollectionBackup
            proportionCollectionBackup.Clear();
            foreach (var proportionSet in this.ProportionCollection)
            {
                // Cloning again keeps the saved backup from sharing objects with items that are
                // still being edited.
                proportionCollectionBackup.Add(proportionSet.DeepClone());
            }
        }
    }
}
