/*
 * Uses a right mouse click on a ListView row as a single selection, independent of the control's
 * own highlight. A right-click over an item stores that item and notifies the base adapter. Clicks
 * with other buttons, and right-clicks over empty space, are ignored. The selection lives only in
 * currentViewItem, so a value set from the model is stored there without changing what the
 * ListView shows.
 */
using System;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters.Selection
{
	/// <summary>
	/// Adapts a <see cref="ListView"/> to use its row selection as the view selection.
	/// </summary>
	public class ListViewSingleRightSelectionAdapter : SingleSelectionAdapter
	{
		#region Private Members
		/// <summary> 
		///	The list view controlled by this adapter.
		/// </summary>
		private ListView listView;
		/// <summary>
		///	The item currently selected.
		/// </summary>
		private ListViewItem currentViewItem;
        #endregion 

		#region Constructors & Finalizer
		/// <summary>
		/// <para>
		///		Creates a new <see cref="ListViewSingleRightSelectionAdapter"/> instance for the given
		///		list view with the given selection.
		/// </para>
		/// </summary>
		/// <param name="context">The model-binding context.</param>
		/// <param name="listView">The list view to adapter.</param>
		/// <param name="selection">The selection model to use.</param>
		public ListViewSingleRightSelectionAdapter(AdapterContext context, ListView listView, IValueModel selection) 
			: base(context, selection) 
		{
			this.listView = listView;
			
			// MouseDown is used instead of SelectedIndexChanged, so left-click selection changes
			// do not reach the model through this adapter.
			listView.MouseDown += new MouseEventHandler(listView_MouseDown);
		}
		#endregion
		
		#region Methods Override
		/// <summary>
		/// Overriden.
		/// </summary>
		protected override object SelectedViewItem {
			get
			{
				return this.currentViewItem;
			}
			set
			{
				// Only the field changes here, and the ListView's highlighted rows stay as they
				// are. The cast throws if the value is not a ListViewItem.
				this.currentViewItem = (ListViewItem) value;
			}
		}
		#endregion

		#region Event Handling
		/// <summary>
		/// Mouse down event handler.
		/// </summary>
		private void listView_MouseDown(Object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				// GetItemAt returns null when the pointer is not over a row, so clicks on empty
				// space leave the selection unchanged.
				ListViewItem item = listView.GetItemAt(e.X, e.Y);
				if(item != null)
				{
					this.SelectedViewItem = item;
					// The item is stored before the base is notified, so the base reads the newly
					// clicked item.
					this.OnControlSelectionChanged();
				}
			}
		}
        #endregion
    }
}
