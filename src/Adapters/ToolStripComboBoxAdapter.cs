/*
 * Binds a ToolStripComboBox to a list model, with the shared list-control logic inherited from
 * ListControlAdapter. The base keeps the drop-down entries in step with the model and can render
 * each item through a ListControlItemRenderer. This subclass only supplies the control's item
 * collection to the base.
 */
using System.Collections;
using System.Windows.Forms;

using Ralvelia.AppScan.Binding.Models.List;

namespace Ralvelia.AppScan.Binding.Adapters
{
	/// <summary>
	/// Wraps a <see cref="ToolStripComboBox"/> instance as a model value model in such a manner 
	/// that changes to the item collection model are reflected by the <see cref="ToolStripComboBox"/>.
	/// </summary>
    public class ToolStripComboBoxAdapter : ListControlAdapter
    {
        #region Constructors & Finalizer
        /// <summary>
        /// Creates a new instance wrapping the entire <paramref name="items"/> collection in
        /// the given <paramref name="control"/> <see cref="ToolStripComboBox"/> instance.
        /// </summary>
        /// <param name="control">The <see cref="ToolStripComboBox"/> instance to wrap.</param>
        /// <param name="items">The collection to wrap in the <see cref="ToolStripComboBox"/> instance.</param>
        public ToolStripComboBoxAdapter(ToolStripComboBox control, IListModel items) : base(control, items) {}
        /// <summary>
        /// Creates a new instance wrapping the entire <paramref name="items"/> collection in
        /// the given <paramref name="control"/> <see cref="ToolStripComboBox"/> instance, using the given <paramref name="itemRenderer"/>
        /// object to create the string representations to appear in the control.
        /// </summary>
        /// <param name="control">The <see cref="ToolStripComboBox"/> instance to wrap.</param>
        /// <param name="items">The collection to wrap in the <see cref="ToolStripComboBox"/> instance.</param>
        /// <param name="itemRenderer">The item renderer used to create the string representations.</param>
        public ToolStripComboBoxAdapter(ToolStripComboBox control, IListModel items, ListControlItemRenderer itemRenderer) : base(control, items, itemRenderer) {}
        #endregion 

        #region Methods Override
        /// <summary>
        /// See <see cref="ListControlAdapter.ControlItems"/>
        /// </summary>
        protected override IList ControlItems 
        {
            get 
            {
                // The Items collection of a ToolStripComboBox implements IList, so the base
                // adapter can change entries in place. The stored control is cast back to
                // ToolStripComboBox, which is the only control type the constructors accept.
                return ((ToolStripComboBox) control).Items; 
            }
        }
        #endregion 
    }
}
