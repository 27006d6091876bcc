/*
 * Binds a list view's check boxes to a list model of checked model items. ItemCheck fires before
 * the control changes an item's state, so CheckedItems is not yet current inside the handler. The
 * adapter therefore keeps its own list of checked ListViewItems, updates it in the handler and
 * hands it to the base class as the selected view items. Removals and replacements in the
 * ArrayListModel held by the context prune that list and drop the affected model items from the
 * selection model.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models;
using Ralvelia.AppScan.Binding.Models.List;
using ItemChangedEventArgs = Ralvelia.AppScan.Binding.Models.List.ItemChangedEventArgs;

namespace Ralvelia.AppScan.Binding.Adapters.Selection
{
	public class ListViewCheckingAdapter : MultiSelectionAdapter
	{
		private ListView listView;
		private IList patchList;
		
		public ListViewCheckingAdapter(AdapterContext context, ListView listView, IListModel model) : base(context, model)
		{
			this.listView = listView;
			this.context = context;
			
			// Starts from the items already checked in the control.
			patchList = new ArrayList(listView.CheckedItems);
			
			listView.ItemCheck += listView_ItemCheck;

			// The context's model must be an ArrayListModel, or this cast throws
			// InvalidCastException.
			ArrayListModel listModel = (ArrayListModel)context.Model;
			listModel.InternalItemRemoved += dataModel_ItemRemoved;
			listModel.InternalItemChanged += dataModel_ItemChanged;
			listModel.InternalItemsModified += dataModel_ItemsModified;
		}

        protected override void SelectViewItem(object viewItem)
        {
            ListViewItem item = (ListViewItem)viewItem;
            
            // Already-checked items are left alone; otherwise setting Checked raises ItemCheck,
            // which adds the item to the list.
            if (patchList.Contains(item))
                return;
            
            if (item.Index == -1)
            {
                Console.WriteLine("bug");
            }
            
            item.Checked = true;
        }
		
		protected override void DeselectViewItem(object viewItem)
		{
            ListViewItem item = (ListViewItem)viewItem;
            if (!patchList.Contains(item))
                return;
            
            item.Checked = false;
		}
		
		protected override IList SelectedViewItems
		{
			get { return patchList; }
		}
		
		#region Code for updating the model by the view
		
		private void listView_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// Events that would not change the state are ignored, so the base class is not told of
			// a change that did not happen.
			if (e.CurrentValue == e.NewValue)
				return;
			
			// Any new state other than Checked, Indeterminate included, counts as unchecked.
			if (e.NewValue == CheckState.Checked)
			{
				patchList.Add(listView.Items[e.Index]);
			}
			else
			{
				patchList.Remove(listView.Items[e.Index]);
			}
			
			OnViewSelectionChanged();
		}
		
		#endregion
		
		
		#region Code for updating the view by the model
		
		private void dataModel_ItemRemoved(object sender, EventArgs e)
		{
			ItemRemovedEventArgs ie = (ItemRemovedEventArgs)e;
			
			// Iterates over a copy because entries are removed during the loop; rows no longer in
			// the control are dropped.
			foreach (ListViewItem checkedItem in new ArrayList(patchList))
			{
				if (!listView.Items.Contains(checkedItem))
					patchList.Remove(checkedItem);
			}
			
			selectionModel.Remove(ie.Item);
		}
		
		private void dataModel_ItemChanged(object sender, EventArgs e)
		{
			ItemChangedEventArgs ie = (ItemChangedEventArgs)e;
			
			foreach (ListViewItem checkedItem in new ArrayList(patchList))
			{
				if (!listView.Items.Contains(checkedItem))
					patchList.Remove(checkedItem);
			}
			
			ListViewItem listViewItem = (ListViewItem)context.GetViewItem(ie.NewItem);
			// The old model item leaves the selection when the slot now holds a different object,
			// or when the row for the new one is not checked; replacing A by B at one index
			// removes A even if the row stays checked.
			if (!patchList.Contains(listViewItem) || ie.OldItem != ie.NewItem)
				selectionModel.Remove(ie.OldItem);
		}
		
		private void dataModel_ItemsModified(object sender, EventArgs e)
		{
			ListModelEventArgs le = (ListModelEventArgs)e;
			
			switch (le.Type)
			{
				// Only the BeforeRemoved notice is handled, while the items are still in the list
				// and can be read.
				case ListModelEventArgs.ChangeType.BeforeRemoved:
					model_ItemsRemoved(sender, e);
					break;
				default:
					break;
			}
		}
		
		private void model_ItemsRemoved(object sender, EventArgs e)
		{
			ListModelEventArgs le = (ListModelEventArgs)e;
			
			IList list = (IList)sender;
			
			IListModel model = (IListModel)context.Model;
			
			// An inclusive range covering the whole model, such as FirstIndex 0 and LastIndex 4
			// with Count 5, clears both lists at once instead of one removal per item.
			if (le.LastIndex - le.FirstIndex + 1 == model.Count)
			{
				// Essentially we simply deleted all the items and didn't disassociate every one of them
				patchList.Clear();
				selectionModel.Clear();
				return;
			}
			
			// Otherwise each index of the inclusive range is replayed as a single-item removal,
			// reading the item from the sender before it is gone.
			for (int i = le.FirstIndex; i <= le.LastIndex; ++i)
			{
				ItemRemovedEventArgs ie = new ItemRemovedEventArgs(list[i], i);
				dataModel_ItemRemoved(sender, ie);
			}
		}
		
		#endregion
	}
}
