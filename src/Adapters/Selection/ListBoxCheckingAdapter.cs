/*
 * Binds the check marks of a CheckedListBox to a selection model. patchList mirrors the checked
 * items and is updated inside ItemCheck, where the control's own CheckedItems does not yet show
 * the new state; it serves as SelectedViewItems for the base class. A check in the control updates
 * patchList and then the model. A model change checks or unchecks items, and patchList lets those
 * calls skip items already in the wanted state, which ends the round trip. The adapter also
 * watches the context's data model and drops removed or replaced items from both patchList and the
 * selection.
 */
using System;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Models.List;
using ItemChangedEventArgs = Ralvelia.AppScan.Binding.Models.List.ItemChangedEventArgs;
using Ralvelia.AppScan.Binding.Converters;
using System.Collections;
using Ralvelia.AppScan.Binding.Adapters.Context;

namespace Ralvelia.AppScan.Binding.Adapters.Selection
{
	/// <summary>
	/// An simple adapter class for a CheckedListBox
	/// </summary>
	public class ListBoxCheckingAdapter: MultiSelectionAdapter
	{
		private CheckedListBox listBox;
		private IList patchList;

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="context">the adapter's context</param>
		/// <param name="listBox">the listbox's control</param>
		/// <param name="model">the selection model</param>
		public ListBoxCheckingAdapter(AdapterContext context, CheckedListBox listBox, IListModel model) : base(context, model)
		{
			this.listBox = listBox;
			// Seeded from the items checked when the adapter is built, so existing checks count as
			// selected from the start.
			this.patchList = new ArrayList(listBox.CheckedItems);
			
			this.listBox.ItemCheck += new ItemCheckEventHandler(listBox_ItemCheck);
			
			IListModel dataModel = (IListModel) context.Model;
			dataModel.ItemRemoved += new EventHandler(dataModel_ItemRemoved);
			dataModel.ItemChanged += new EventHandler(dataModel_ItemChanged);
			dataModel.ItemsModified += new EventHandler(dataModel_ItemsModified);
		}

		/// <summary>
		/// Marks the current view selection as selected
		/// </summary>
		/// <param name="viewItem"></param>
		protected override void SelectViewItem(object viewItem)
		{
			// Items are matched by displayed text, so the first item with equal text is the one
			// checked; with no match, FindStringExact returns -1.
			int index = listBox.FindStringExact(viewItem.ToString());
			
			// When a check in the control started this call, patchList already holds the item, so
			// returning here keeps SetItemChecked from raising ItemCheck again.
			if (patchList.Contains(viewItem)) return;
			
			listBox.SetItemChecked(index, true);
		}

		/// <summary>
		/// Removes the current view selection
		/// </summary>
		/// <param name="viewItem"></param>
		protected override void DeselectViewItem(object viewItem)
		{
			int index = listBox.FindStringExact(viewItem.ToString());
			
			// Mirrors the check above: an item missing from patchList is already unchecked, or was
			// just unchecked in the control.
			if (!patchList.Contains(viewItem)) return;

			listBox.SetItemChecked(index, false);
		}
		
		/// <summary>
		/// Returns the list of checked view items
		/// </summary>
		protected override IList SelectedViewItems
		{
			get { return patchList; }
		}

		private void listBox_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// A check that leaves the state as it was changes neither patchList nor the model.
			if (e.CurrentValue == e.NewValue) return;
			if (e.NewValue == CheckState.Checked)
			{
				patchList.Add(listBox.Items[e.Index]);
			}
			else
			{
				patchList.Remove(listBox.Items[e.Index]);
			}
			// patchList now shows the pending state, so the base class compares the model against
			// it rather than against CheckedItems.
			base.OnViewSelectionChanged();
		}

		private void dataModel_ItemRemoved(object sender, EventArgs e)
		{
			ItemRemovedEventArgs args = (ItemRemovedEventArgs) e;
			// Entries the control no longer holds are dropped; the loop walks a copy so that
			// patchList can be changed while it is walked.
			foreach (object viewItem in new ArrayList(patchList))
			{
				if (listBox.Items.Contains(viewItem)) continue;
				patchList.Remove(viewItem);
			}
			// Removing the model item starts the deselection path, and DeselectViewItem does
			// nothing if its entry was just pruned.
			selectionModel.Remove(args.Item);
		}
		
		private void dataModel_ItemChanged(object sender, EventArgs e)
		{
			ItemChangedEventArgs args = (ItemChangedEventArgs) e;
			foreach (object viewItem in new ArrayList(patchList))
			{
				if (listBox.Items.Contains(viewItem)) continue;
				patchList.Remove(viewItem);
			}
			// The replaced item leaves the selection, and its new value is not selected in its
			// place.
			selectionModel.Remove(args.OldItem);
		}

		private void dataModel_ItemsModified(object sender, EventArgs e)
		{
			ListModelEventArgs args = (ListModelEventArgs) e;
			switch (args.Type)
			{
				case ListModelEventArgs.ChangeType.BeforeRemoved:
					this.model_ItemsRemoved(sender, e);
					break;
			}
		}
		
		private void model_ItemsRemoved(object sender, EventArgs e)
		{
			ListModelEventArgs args = (ListModelEventArgs) e;
			IList model = (IList) sender;
			IListModel viewModel = (IListModel)context.Model;
			
			// optimization
			if (args.LastIndex - args.FirstIndex + 1 == viewModel.Count)
			{
				patchList.Clear();
				// patchList is cleared first, so the deselections this clear raises find nothing
				// in patchList and leave the control's check marks as they are.
				selectionModel.Clear();
				return;
			}
			
			for (int i = args.FirstIndex; i <= args.LastIndex; i++)
			{
				// The data model still holds its items because BeforeRemoved comes before the
				// removal, so model[i] is each item about to go.
				ItemRemovedEventArgs eventArgs = new ItemRemovedEventArgs(model[i], i);
				dataModel_ItemRemoved(sender, eventArgs);
			}
		}
	}
}
