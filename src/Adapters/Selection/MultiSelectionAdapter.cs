/*
 * Keeps an ArrayListModel of selected model items in step with the selection shown in a control,
 * in both directions. Changes to the selection model arrive through its internal events and become
 * SelectViewItem and DeselectViewItem calls on the derived class, with the AdapterContext mapping
 * each model item to its view item. When the control's selection changes, the derived class calls
 * OnViewSelectionChanged, which compares SelectedViewItems with the model and edits the model.
 * Those edits come back through the same events, so selecting or deselecting a view item already
 * in that state has to be harmless.
 */
using System;
using Ralvelia.AppScan.Binding.Models.List;
using Ralvelia.AppScan.Binding.Adapters.Context;
using System.Collections;

namespace Ralvelia.AppScan.Binding.Adapters.Selection
{
	/// <summary>
	/// An abstract class for all multiple selection supporting adapters
	/// </summary>
	public abstract class MultiSelectionAdapter
	{
		/// <summary>
		/// The adapter's context, required by adapter method implementations
		/// </summary>
		protected AdapterContext context;
		/// <summary>
		/// The selection model used by the adapter
		/// </summary>
		protected ArrayListModel selectionModel;
		/// <summary>
		/// Set while an added range is shown in the view, which holds back the view's feedback
		/// </summary>
		private bool addingRange;

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="context"></param>
		/// <param name="model"></param>
		protected MultiSelectionAdapter(AdapterContext context, IListModel model)
		{
			this.context = context;
			// Any IListModel that is not an ArrayListModel makes this cast throw, since the
			// handlers attach to ArrayListModel's internal events.
			selectionModel = (ArrayListModel) model;
			// Internal events fire before the public ones, so the view is updated before outside
			// subscribers hear of the change.
			selectionModel.InternalItemAdded += new EventHandler(selectionModel_ItemAdded);
			selectionModel.InternalItemRemoved += new EventHandler(selectionModel_ItemRemoved);
			selectionModel.InternalItemChanged += new EventHandler(selectionModel_ItemChanged);
			selectionModel.InternalItemsModified += new EventHandler(selectionModel_ItemsModified);
		}

		/// <summary>
		/// Subclassed by selection adapters to mark a view item as selected
		/// </summary>
		/// <param name="viewItem"></param>
		protected abstract void SelectViewItem(object viewItem);
		/// <summary>
		/// Subclassed by selection adapters to mark a view item as deselected
		/// </summary>
		/// <param name="viewItem"></param>
		protected abstract void DeselectViewItem(object viewItem);
		/// <summary>
		/// Subclassed by selection adapters to return an List of all selected items in view
		/// </summary>
		protected abstract IList SelectedViewItems
		{
			get;
		}

		/// <summary>
		/// Called by subclasses when the view selection has changed
		/// </summary>
		protected void OnViewSelectionChanged()
		{
			// While a range is shown, the view lacks the range's later items, which the model
			// must keep.
			if (addingRange) return;
			// remove extra
			foreach(object modelItem in new ArrayList(selectionModel))
			{
				// The loop walks a copy because Remove below changes the selection model; each
				// removal also raises ItemRemoved, which calls DeselectViewItem on an item the
				// view already shows as unselected.
				object viewItem = context.GetViewItem(modelItem);
				if (!SelectedViewItems.Contains(viewItem))
				{
					selectionModel.Remove(modelItem);
				}
			}
			// add missing
			foreach(object viewItem in new ArrayList(SelectedViewItems))
			{
				// A view item whose model item is already selected is skipped, so a model item is
				// added at most once even if several view items map to it.
				object modelItem = context.GetModelItem(viewItem);
				if (!selectionModel.Contains(modelItem))
				{
					// Adding raises ItemAdded, which calls SelectViewItem on an item the view
					// already shows as selected.
					selectionModel.Add(modelItem);
				}
			}
		}

		private void selectionModel_ItemAdded(object sender, EventArgs e)
		{
			ItemAddedEventArgs args = (ItemAddedEventArgs) e;
			object modelItem = args.Item;
			object viewItem = context.GetViewItem(modelItem);

			// As in removal, a model item with no view item, such as one the data list does not
			// hold, is kept in the model but has nothing to select in the control.
			if (viewItem != null)
			{
				SelectViewItem(viewItem);
			}
		}

		private void selectionModel_ItemRemoved(object sender, EventArgs e)
		{
			ItemRemovedEventArgs args = (ItemRemovedEventArgs) e;
			object modelItem = args.Item;
			object viewItem = context.GetViewItem(modelItem);
			
			// A model item with no view item is skipped, because the control has nothing to
			// deselect.
			if (viewItem != null)
			{
				DeselectViewItem(viewItem);
			}
		}

		private void selectionModel_ItemChanged(object sender, EventArgs e)
		{
			ItemChangedEventArgs args = (ItemChangedEventArgs) e;
			object oldModelItem = args.OldItem;
			object newModelItem = args.NewItem;

			object oldViewItem = context.GetViewItem(oldModelItem);
			object newViewItem = context.GetViewItem(newModelItem);
			
			// Replacing an item with one that maps to the same view item leaves the control alone.
			if (oldViewItem == newViewItem) return; // nothing to do...

			if (oldViewItem != null)
			{
				DeselectViewItem(oldViewItem);
			}
			if (newViewItem != null)
			{
				SelectViewItem(newViewItem);
			}
		}

		private void selectionModel_ItemsModified(object sender, EventArgs e)
		{
			ListModelEventArgs args = (ListModelEventArgs) e;
			// The sender is the selection model; BeforeRemoved is raised before its items go, so
			// model[i] is valid for every index in the range.
			IList model = (IList) sender;
			switch (args.Type)
			{
				case ListModelEventArgs.ChangeType.BeforeRemoved:
					// Each index is replayed as a single removal from the last down, so an item
					// that the control's feedback removes from the model leaves the lower indexes
					// valid.
					for (int i = args.LastIndex; i >= args.FirstIndex; i--)
					{
						ItemRemovedEventArgs eventArgs = new ItemRemovedEventArgs(model[i], i);
						selectionModel_ItemRemoved(sender, eventArgs);
					}
					break;

				case ListModelEventArgs.ChangeType.Added:
					// Each index of an AddRange is replayed as a single add.
					addingRange = true;
					try
					{
						for (int i = args.FirstIndex; i <= args.LastIndex; i++)
						{
							selectionModel_ItemAdded(sender, new ItemAddedEventArgs(model[i], i));
						}
					}
					finally
					{
						addingRange = false;
					}
					break;
			}
		}
	}
}
