/*
 * A ListView that always runs in virtual mode and serves its rows from its own VirtualItems list.
 * Every add, insert, removal, replacement or clear on that list sets VirtualListSize to the
 * list's count and repaints, so the control shows exactly the rows the list holds.
 * VirtualSelectedItems and SelectItem stand in for SelectedItems and ListViewItem.Selected, which
 * a virtual list view does not offer.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Ralvelia.AppScan.Gui.UserControls
{
	/// <summary>
	/// A list view in virtual mode whose rows are the items of <see cref="VirtualItems"/>.
	/// </summary>
	public class VirtualListView : ListView
	{
		private VirtualItemCollection virtualItems;

		public VirtualListView()
		{
			virtualItems = new VirtualItemCollection(this);
			VirtualMode = true;
		}

		/// <summary>
		/// The rows shown by the control, in display order.
		/// </summary>
		public VirtualItemCollection VirtualItems
		{
			get { return virtualItems; }
		}

		/// <summary>
		/// The rows currently selected, read through SelectedIndices.
		/// </summary>
		public IList VirtualSelectedItems
		{
			get
			{
				IList items = new ArrayList();
				foreach (int index in SelectedIndices)
				{
					items.Add(virtualItems[index]);
				}
				return items;
			}
		}

		/// <summary>
		/// Selects or deselects the row at index.
		/// </summary>
		public void SelectItem(int index, bool selected)
		{
			Items[index].Selected = selected;
		}

		protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
		{
			e.Item = virtualItems[e.ItemIndex];
			base.OnRetrieveVirtualItem(e);
		}

		private void OnVirtualItemsChanged()
		{
			VirtualListSize = virtualItems.Count;
			Invalidate();
		}

		/// <summary>
		/// The row list of a <see cref="VirtualListView"/>; each change resizes and repaints it.
		/// </summary>
		public class VirtualItemCollection : Collection<ListViewItem>
		{
			private VirtualListView owner;

			internal VirtualItemCollection(VirtualListView owner)
			{
				this.owner = owner;
			}

			public void AddRange(ListViewItem[] items)
			{
				foreach (ListViewItem item in items)
				{
					Items.Add(item);
				}
				owner.OnVirtualItemsChanged();
			}

			protected override void InsertItem(int index, ListViewItem item)
			{
				base.InsertItem(index, item);
				owner.OnVirtualItemsChanged();
			}

			protected override void RemoveItem(int index)
			{
				base.RemoveItem(index);
				owner.OnVirtualItemsChanged();
			}

			protected override void SetItem(int index, ListViewItem item)
			{
				base.SetItem(index, item);
				owner.OnVirtualItemsChanged();
			}

			protected override void ClearItems()
			{
				base.ClearItems();
				owner.OnVirtualItemsChanged();
			}
		}
	}
}
