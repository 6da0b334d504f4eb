/*
 * Presents a PMTInfoCollection as a bindable list of PMTInfoViewModel items. The constructor
 * deep-clones the input as the working collection and keeps the caller's collection as the backup.
 * Each item view model clones its own record again, so the edits live in the items' copies.
 * HasChanged and Save both first rebuild the working collection from the items in their current
 * list order. HasChanged then compares that collection with the backup, while Save overwrites the
 * backup's contents with fresh clones, so the caller's collection receives the edits.
 */
using PellaRa.BridaRa.Models;
using System;
using System.Collections.ObjectModel;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class PMTInfosViewModel : ObservableCollection<PMTInfoViewModel>//视图呈现用 继承
    {

        /// <summary>
        /// PMTInfo集合
        /// </summary>
        public PMTInfoCollection PMTInfoCollection { get; private set; }

        private PMTInfoCollection pMTInfoCollectionBackup;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pmtInfo">基础pmtinfoCollection对象</param>
        public PMTInfosViewModel(PMTInfoCollection pmtInfo)
        {
            if (pmtInfo == null)
            {
                throw new ArgumentNullException("PMTInfoCollection");
            }
            PMTInfoCollection = pmtInfo.DeepClone();
            pMTInfoCollectionBackup = pmtInfo;

            //从 PMTInfoCollection 初始化 PMTInfoViewModel 集合
            for (int i = 0; i < PMTInfoCollection.Count; i++)
            {
                var pmt = PMTInfoCollection[i];
                PMTInfoViewModel pmtViewModel = new PMTInfoViewModel(pmt);
                // Numbering is 1-based, so the first record is shown as 1.
                pmtViewModel.Index = i + 1;
                this.Add(pmtViewModel);
            }
        }

        /// <summary>
        ///  调用 this当前PMTInfosViewModel对象 是否发生更改 后更新 回传的PMTInfoCollection
        /// </summary>
        /// <returns></returns>
        public bool HasChanged()
        {
            resetPMTInfoCollection();
            // Until Save runs, the backup is the caller's original collection, so true means the
            // edited values differ from what was passed in.
            return !pMTInfoCollectionBackup.AreEqual(PMTInfoCollection);
        }

        //<summary>
        // 重新计算 PMTInfoCollection 值序列
        // </summary>
        private void resetPMTInfoCollection()
        {
            //更新 PMTInfoCollection
            PMTInfoCollection.Clear();
            foreach (var item in this)
            {
                // Adds each item's edited copy rather than the record cloned in the constructor,
                // so the working collection reflects the edits.
                PMTInfoCollection.Add(item.PMTInfo);
            }
        }

        /// <summary>
        /// 用于SampleAddWindow确认操作
        /// </summary>
        public void Save()
        {
            resetPMTInfoCollection();//执行前重新计算 PMTInfoCollection
            //执行前备份 pMTInfoCollectionBackup
            pMTInfoCollectionBackup.Clear();
            foreach (var pmt in this.PMTInfoCollection)
            {
                // The caller's collection is cleared and refilled in place, so every holder of
                // that reference sees the saved values. Cloning again keeps later edits in the
                // items from reaching the saved backup.
                pMTInfoCollectionBackup.Add(pmt.DeepClone());
            }
        }
    }
}
