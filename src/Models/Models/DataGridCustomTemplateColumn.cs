/*
 * DataGrid template column that binds the TextBlock in its display template and the TextBox in its
 * editing template to one shared Binding. Both generate methods load a fresh copy of the template,
 * look for the text control at its root or among its visual children, and can disable the copy
 * when the cell is read-only.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PellaRa.BridaRa.View.Commons.Util;

namespace PellaRa.BridaRa.View.Models.Models
{
    public class DataGridCustomTemplateColumn : DataGridTemplateColumn
    {
        private BindingBase _binding;

        /// <summary>
        /// Setting a plain Binding that is not TwoWay switches it to TwoWay with PropertyChanged
        /// updates, so typing in the edit TextBox writes to the source at once. A Binding that is
        /// already TwoWay keeps its own trigger, and other BindingBase kinds are stored unchanged.
        /// </summary>
        public virtual BindingBase Binding
        {
            get { return _binding; }
            set
            {
                _binding = value;
                var binding = _binding as System.Windows.Data.Binding;
                if (binding != null)
                {
                    if (binding.Mode != BindingMode.TwoWay)
                    {
                        binding.Mode = BindingMode.TwoWay;
                        binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    }
                }
            }
        }
        /// <summary>
        /// Off by default, and only the two generate methods read it.
        /// </summary>
        private bool readOnly2Disable = false;

        /// <summary>
        /// 当前单元格为ReadOnly模式下是否将内容呈现为禁用状态。
        /// </summary>
        public bool ReadOnly2Disable 
        {
            get
            {
                return this.readOnly2Disable;
            }
            set
            {
                this.readOnly2Disable = value;
            }
        }


        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {

            FrameworkElement fe = base.GenerateElement(cell, dataItem);
            ContentPresenter cp = fe as ContentPresenter;
            FrameworkElement ele = null;
            if (cp != null)
            {
                // The element that base builds is used only to reach its template; a new instance
                // is loaded from ContentTemplate and returned in its place.
                ele = cp.ContentTemplate.LoadContent() as FrameworkElement;
                TextBlock te = null;
                if (ele is TextBlock)
                {
                    te = ele as TextBlock;
                }
                else
                {
                    // Only the first TextBlock found gets the column binding; when none is found,
                    // the template keeps its own bindings.
                    te = Helpers.GetVisualChild<TextBlock>(ele);
                }
                if (te != null)
                {
                    BindingOperations.SetBinding(te, TextBlock.TextProperty, this.Binding);
                }
            }
            //cell.IsReadOnly与ReadOnly发生冲突表现：当Datagrid本身的ReadOnly=false，列的ReadOnly=true时，没能使当前cell显示为disable.
            //需要手动置顶
            if (cell.IsReadOnly && ReadOnly2Disable && ele !=null)
            {
                ele.IsEnabled = false;
            }
            // Null when base did not return a ContentPresenter.
            return ele;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            FrameworkElement fe = base.GenerateEditingElement(cell, dataItem);
            ContentPresenter cp = fe as ContentPresenter;
            FrameworkElement ele = null;
            if (cp != null)
            {
                // Same steps as GenerateElement, but the target is a TextBox, so the TwoWay
                // binding lets edits reach the source.
                ele = cp.ContentTemplate.LoadContent() as FrameworkElement;
                TextBox te = null;
                if (ele is TextBox)
                {
                    te = ele as TextBox;
                }
                else
                {
                    te = Helpers.GetVisualChild<TextBox>(ele);
                }
                if (te != null)
                {
                    BindingOperations.SetBinding(te, TextBox.TextProperty, this.Binding);
                }
            }
            //cell.IsReadOnly与ReadOnly发生冲突表现：当Datagrid本身的ReadOnly=false，列的ReadOnly=true时，没能使当前cell显示为disable.
            //需要手动置顶
            if (cell.IsReadOnly && ReadOnly2Disable && ele != null)
            {
                ele.IsEnabled = false;
            }
            return ele;
        }
    }
}
