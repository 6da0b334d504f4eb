/*
 * Exposes an Assay model to the UI. Its name, dye name, tube name and color are read and written
 * straight through to the model, so edits take effect on the model immediately.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Commons.Extension;
using PellaRa.BridaRa.View.ViewModels;
using System.Windows.Media;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class AssayViewModel : ViewModelBase
    {
        private Assay _assay;
        public Assay Assay
        {
            private set
            {
                this._assay = value;
            }
            get
            {
                return _assay;
            }
        }


        /// <summary>
        /// Keeps the passed Assay itself, so changes made here are seen by every other holder of
        /// that model.
        /// </summary>
        public AssayViewModel(Assay assay)
        {
            this._assay = assay;
        }

        public string Name
        {
            get { return this.Assay.Name; }
            set
            {
                // Unlike several sibling view models, these setters raise PropertyChanged even
                // when the value is unchanged.
                this.Assay.Name = value;
                OnPropertyChanged("Name");
            }
        }

        public string DyeName
        {
            get { return this.Assay.Dye.Name; }
            set
            {
                this.Assay.Dye.Name = value;
                OnPropertyChanged("DyeName");
            }
        }

        public string TubeName
        {
            get { return this.Assay.TubeName; }
            set
            {
                this.Assay.TubeName = value;
                OnPropertyChanged("TubeName");
            }
        }

        public Color Color
        {
            // Color is stored in the assay's RenderSetting through the GetBackColor/SetBackColor
            // pair.
            get { return this.Assay.RenderSetting.GetBackColor(); }
            set
            {
                this.Assay.RenderSetting.SetBackColor(value);
                OnPropertyChanged("Color");
            }
        }
    }
}
