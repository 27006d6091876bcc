/*
 * Keeps a multi-selection model and a ListView's selected items in step, and removes items from
 * the selection when they leave the data list. Selection changes in the view go to the base
 * through OnViewSelectionChanged, and the base drives the view back through SelectViewItem and
 * DeselectViewItem. The data list comes from context.Model. Its removal, replacement and bulk
 * removal events all end in selectionModel.Remove.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models.List;
using ItemChangedEventArgs = Ralvelia.AppScan.Binding.Models.List.ItemChangedEventArgs;

namespace Ralvelia.AppScan.Binding.Adapters.Selection
{
	/// <summary>
	/// Binding adapter between selection model and list view
	/// </summary>
	public class ListViewSelectionAdapter : MultiSelectionAdapter
	{
		/// <summary>
		/// List view control
		/// </summary>
		private ListView listView;

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="context">adapter context</param>
		/// <param name="listView">listview control</param>
		/// <param name="model">selection model</param>
		public ListViewSelectionAdapter(AdapterContext context, ListView listView, IListModel model) :
			base(context, model)
		{
			this.listView = listView;
			listView.SelectedIndexChanged += new EventHandler(listView_SelectedIndexChanged);

			// The cast throws InvalidCastException if the context's model is not an IListModel.
			IListModel dataModel = (IListModel) context.Model;
			dataModel.ItemRemoved += new EventHandler(dataModel_ItemRemoved);
			dataModel.ItemChanged += new EventHandler(dataModel_ItemChanged);

			dataModel.ItemsModified += new EventHandler(dataModel_ItemsModified);
		}

		/// <summary>
		/// select view item
		/// </summary>
		/// <param name="viewItem">view item to select</param>
		protected override void SelectViewItem(object viewItem)
		{
			ListViewItem listItem = (ListViewItem) viewItem;
			// Setting Selected can raise SelectedIndexChanged, which calls back into
			// OnViewSelectionChanged, so only a real change is written.
			if (!listItem.Selected)
				listItem.Selected = true;
		}

		/// <summary>
		/// deselect view item
		/// </summary>
		/// <param name="viewItem">view item to deselect</param>
		protected override void DeselectViewItem(object viewItem)
		{
			ListViewItem listItem = (ListViewItem) viewItem;
			if (listItem.Selected)
				listItem.Selected = false;
		}

		/// <summary>
		/// Get all selected view items
		/// </summary>
		protected override IList SelectedViewItems
		{
			get 
			{ 
				// The control's SelectedItems collection is handed to the base as is.
				return listView.SelectedItems;
			}
		}

		/// <summary>
		/// listview's selection has changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listView_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnViewSelectionChanged();
		}

		/// <summary>
		/// SelectionMOdel handler for DataModel's ItemRemoved event
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event args</param>
		private void dataModel_ItemRemoved(object sender, EventArgs e)
		{
			ItemRemovedEventArgs args = (ItemRemovedEventArgs) e;
			// The removed data item is dropped so the selection never holds an item that is no
			// longer in the list.
			selectionModel.Remove(args.Item);
		}

		/// <summary>
		/// SelectionMOdel handler for DataModel's ItemChanged event
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event args</param>
		private void dataModel_ItemChanged(object sender, EventArgs e)
		{
			ItemChangedEventArgs args = (ItemChangedEventArgs) e;
			// On a replacement the old item is deselected, and the new item is not selected in its
			// place.
			selectionModel.Remove(args.OldItem);
		}

		/// <summary>
		/// Connect to DataModel's ItemsModified event
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event args</param>
		private void dataModel_ItemsModified(object sender, EventArgs e)
		{
			ListModelEventArgs args = (ListModelEventArgs) e;
			// The sender is expected to be the list itself, since items are read from it by index.
			IList dataModel = (IList) sender;
			// Only BeforeRemoved is handled, because the items can still be read by index at that
			// point; other change types are ignored. For example, FirstIndex 2 and LastIndex 4
			// send items 2, 3 and 4 through dataModel_ItemRemoved one at a time.
			if (args.Type == ListModelEventArgs.ChangeType.BeforeRemoved)
			{
				for (int index = args.FirstIndex; index <= args.LastIndex; ++index)
				{
					ItemRemovedEventArgs removedArgs = new ItemRemovedEventArgs(dataModel[index], index);
					dataModel_ItemRemoved(sender, removedArgs);
				}
			}
		}
	}
}
