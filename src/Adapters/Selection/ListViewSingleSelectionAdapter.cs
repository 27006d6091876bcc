/*
 * Connects a list view's first selected row to a single-selection value model through the shared
 * adapter context, reacting to the list view's selection-changed event.
 */
using System;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters.Selection
{/// <summary>
    /// Holds a single choice selection model, and binds it to ListView selected item.
    /// <para>
    /// The selection model can hold model items not connected to the ListView (model.Value not added to the ListView).
    /// In this case, the ListView selection will be null. If the ListView selection is set to a non-connected
    /// model item, the model.Value will be null.
    /// </para>
    /// </summary>
    public class ListViewSingleSelectionAdapter : SingleSelectionAdapter
    {
        private ListView listView;

        /// <summary>
        /// Constructs a new ListViewSingleSelectionAdapter.
        /// </summary>
        public ListViewSingleSelectionAdapter(AdapterContext context, ListView listView, IValueModel model)
            : base(context, model)
        {
            this.listView = listView;
            listView.SelectedIndexChanged += new EventHandler(listView_SelectedIndexChanged);
        }

        protected override object SelectedViewItem
        {
            get
            {
                // With several rows selected, only the first entry of SelectedItems counts; when
                // no row is selected the value reads as null.
                return listView.SelectedItems.Count == 0 ? null : listView.SelectedItems[0];
            }
            set
            {
                ListViewItem item = (ListViewItem)value;
                // Setting a row selects it, and other rows are deselected only when the list view
                // allows a single selection. A null value, which a model item with no row also
                // gives, clears the selection.
                if (item != null)
                    item.Selected = true;
                else
                    listView.SelectedItems.Clear();
            }
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every selection-changed event is forwarded, including one raised by the setter
            // above; the base class skips the model write when the values already match.
            OnControlSelectionChanged();
        }
   }
}
