/*
 * Handles a right click on an item of a VirtualListView, or the Apps (context menu) key pressed
 * with no modifier, and passes that item to the base single-selection adapter as the new
 * selection. The selected item is kept in currentViewItem rather than read from the control, and
 * the base class reads and writes it through SelectedViewItem. Each handler sets the item before
 * it calls OnControlSelectionChanged, so the base sees the new item.
 */
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models;
using Ralvelia.AppScan.Gui.UserControls;

namespace Ralvelia.AppScan.Binding.Adapters.Selection
{
	/// <summary>
	/// Binding adapter between selection model and virtual list view
	/// </summary>
	public class VirtualListViewSingleRightSelectionAdapter : SingleSelectionAdapter
	{
		/// <summary>
		/// Virtual list view
		/// </summary>
		private VirtualListView listView;

		/// <summary>
		/// Selected list view item
		/// </summary>
		private ListViewItem currentViewItem;

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="context">adapter context</param>
		/// <param name="listView">managed virtual list view</param>
		/// <param name="selection">selection model</param>
		public VirtualListViewSingleRightSelectionAdapter(AdapterContext context, VirtualListView listView, IValueModel selection) :
			base(context, selection)
		{
			this.listView = listView;

			// Only these two events change the selection here; a plain left click is not followed
			// by this adapter.
			listView.MouseDown += new MouseEventHandler(listView_MouseDown);
			listView.KeyDown += new KeyEventHandler(listView_KeyDown);
		}

		/// <summary>
		/// Get/Set current selected item
		/// </summary>
		protected override object SelectedViewItem
		{
			get
			{
				return currentViewItem;
			}
			set
			{
				currentViewItem = (ListViewItem) value;
			}
		}

		/// <summary>
		/// Listview mouse down event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listView_MouseDown(object sender, MouseEventArgs e)
		{
			// Left and middle clicks return at once, and a right click on empty space, where
			// GetItemAt gives null, keeps the previous item.
			if (e.Button != MouseButtons.Right)
				return;

			ListViewItem newSelectedItem = listView.GetItemAt(e.X, e.Y);
			if (newSelectedItem != null)
			{
				SelectedViewItem = newSelectedItem;
				OnControlSelectionChanged();
			}
		}
		
		private void listView_KeyDown(object sender, KeyEventArgs e)
		{
			// Alt, Ctrl and Shift must all be up; the first entry of the virtual selection is
			// taken, and an empty selection does nothing.
			if (!e.Alt && !e.Control && !e.Shift && (e.KeyValue == (int)Keys.Apps) && listView.VirtualSelectedItems.Count > 0)
			{
				this.currentViewItem = (ListViewItem)listView.VirtualSelectedItems[0];
				OnControlSelectionChanged();
			}
		}

	}
}
