/*
 * Uses the single selected row of a VirtualListView as a single selection. The control is treated
 * as a ListView for selection events and indices. The row objects are read from its VirtualItems
 * list. A change of selection in the control makes the base adapter read SelectedViewItem. A
 * selection coming from the model is applied by finding the item's position in VirtualItems and
 * selecting that row.
 */
using System;
using System.Windows.Forms;

using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models;
using Ralvelia.AppScan.Gui.UserControls;


namespace Ralvelia.AppScan.Binding.Adapters.Selection
{
	/// <summary>
	/// Adapts a <see cref="VirtualListView"/> to use its row selection as the view selection.
	/// </summary>
	public class VirtualListViewSelectionAdapter : SingleSelectionAdapter
	{
		#region Private Members
		/// <summary>
		/// The list view controlled by this adapter.
		/// </summary>
		private VirtualListView virtualListView;
		#endregion 

		#region Constructors & Finalizer
		/// <summary>
		/// <para>
		///		Creates a new <see cref="VirtualListViewSelectionAdapter"/> instance for the given
		///		list view with the given selection.
		/// </para>
		/// </summary>
		/// <param name="context">The model-binding context.</param>
		/// <param name="virtualListView">The <see cref="VirtualListView"/> to adapter.</param>
		/// <param name="model">The <see cref="IValueModel"/> selection model to use.</param>
		public VirtualListViewSelectionAdapter(AdapterContext context, VirtualListView virtualListView, IValueModel model) 
			: base(context, model) 
		{
			this.virtualListView = virtualListView;

			((ListView) virtualListView).SelectedIndexChanged += new EventHandler(listView_SelectedIndexChanged);
		}
		#endregion
		
		#region Protected Members
		/// <summary>
		/// See <see cref="SingleSelectionAdapter.SelectedViewItem"/>.
		/// </summary>
		protected override object SelectedViewItem
		{
			get 
			{
				// The index is checked against VirtualItems, so a selected index beyond the
				// current item count gives null instead of an indexing error. For example, with 10
				// items and selected index 12, the getter returns null.
				if(((ListView) virtualListView).SelectedIndices.Count > 0 
					&& virtualListView.VirtualItems.Count > ((ListView) virtualListView).SelectedIndices[0])
				{
					// Only the first selected index is used, so with several rows selected the
					// lowest index wins.
					return virtualListView.VirtualItems[((ListView) virtualListView).SelectedIndices[0]];
				}
				else
				{
					return null;
				}
			}
			set {
			    ListViewItem item = (ListViewItem) value;
                // A null selection from the model leaves the control's current selection
                // unchanged.
                if (item != null)
			    {
			        // The position is found by IndexOf on VirtualItems, which uses the
			        // collection's own equality.
			        int index = virtualListView.VirtualItems.IndexOf(item);
                    virtualListView.SelectItem(index, true);
			    }
			}
		}
		#endregion

		#region Event Handling
		/// <summary>
		/// <para>
		///		Called when the selected index of the list view changes.
		/// </para>
		/// <para>
		///		We call <see cref="SingleSelectionAdapter.OnControlSelectionChanged"/> to notify
		///		the PM of the change in selection state.
		/// </para>
		/// </summary>
		private void listView_SelectedIndexChanged(Object sender, EventArgs e) 
		{
			OnControlSelectionChanged();
		}
		#endregion
	}
}
