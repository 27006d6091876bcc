/*
 * Keeps two list models mirrored in both directions. The constructor makes the second list a copy
 * of the first. After that, every add, remove or item change on either list is repeated at the
 * same index on the other, and so is an AddRange or a Clear. Echoes are stopped by comparison:
 * adds and removes are skipped when the counts already match, and item changes are skipped when
 * the items are already the same reference.
 */
using System;
using System.Collections;

using Ralvelia.AppScan.Binding.Models;
using Ralvelia.AppScan.Binding.Models.List;

namespace Ralvelia.AppScan.Binding.Connectors
{
	/// <summary>
	/// The two models take symmetric roles after construction, and only the initial copy has a
	/// direction.
	/// </summary>
	public class ListModelConnector
	{
        private IListModel model1;
		private IListModel model2;
		private bool clearing;
		
		public ListModelConnector(IListModel model1, IListModel model2)
		{
		    this.model1 = model1;
		    this.model2 = model2;
		    // The copy runs before the handlers are attached, so clearing and filling model2 is
		    // not relayed back to model1.
		    InitModels();
		    
		    // ItemAdded, ItemRemoved, ItemChanged and ItemsModified are relayed, on both models.
		    model1.ItemAdded += new EventHandler(model1_ItemAdded);
		    model1.ItemRemoved += new EventHandler(model1_ItemRemoved);
		    model1.ItemChanged += new EventHandler(model1_ItemChanged);
		    model2.ItemAdded += new EventHandler(model2_ItemAdded);
		    model2.ItemRemoved += new EventHandler(model2_ItemRemoved);
		    model2.ItemChanged += new EventHandler(model2_ItemChanged);
		    model1.ItemsModified += new EventHandler(model1_ItemsModified);
		    model2.ItemsModified += new EventHandler(model2_ItemsModified);
		}
		
		private void model1_ItemsModified(Object sender, EventArgs e)
		{
			UpdateModified(model1, model2, (ListModelEventArgs) e);
		}
		
		private void model2_ItemsModified(Object sender, EventArgs e)
		{
			UpdateModified(model2, model1, (ListModelEventArgs) e);
		}
		
		private void model1_ItemAdded(Object sender, EventArgs e)
		{
			ItemAddedEventArgs args = (ItemAddedEventArgs) e;
			UpdateAdded(model1, model2, args);
		}
		
		private void model1_ItemRemoved(Object sender, EventArgs e)
		{
			ItemRemovedEventArgs args = (ItemRemovedEventArgs) e;
			UpdateRemoved(model1, model2, args);
		}
		
		private void model1_ItemChanged(Object sender, EventArgs e)
		{
			ItemChangedEventArgs args = (ItemChangedEventArgs) e;
			UpdateChanged(model1, model2, args);
		}
		
		private void model2_ItemAdded(Object sender, EventArgs e)
		{
			ItemAddedEventArgs args = (ItemAddedEventArgs) e;
			UpdateAdded(model2, model1, args);
		}

		private void model2_ItemChanged(Object sender, EventArgs e)
		{
			ItemChangedEventArgs args = (ItemChangedEventArgs) e;
			UpdateChanged(model2, model1, args);
		}

		private void model2_ItemRemoved(Object sender, EventArgs e)
		{
			ItemRemovedEventArgs args = (ItemRemovedEventArgs) e;
			UpdateRemoved(model2, model1, args);
		}
		
		private void InitModels()
		{
			// model2 loses its previous contents, and model1 is the source of truth at start.
			model2.Clear();
			foreach (Object item in model1)
			{
				model2.Add(item);
			}
		}
		
		private void UpdateAdded(IListModel from, IListModel to, ItemAddedEventArgs args) 
		{
			// Equal counts mean the other list already has the item. When model1 grows from 3 to
			// 4, model2 is still 3, so the item is added. The ItemAdded raised by model2 then
			// finds 4 and 4 and stops.
			if (from.Count == to.Count) {
			    // no need to update
			    return;
			}
			int index = args.Index;
			Object value = args.Item;

			// An index at or beyond the target's count appends. For example, index 3 on a list of
			// 3 calls Add rather than Insert.
			if (index >= to.Count)
			{
				to.Add(value);
			}
			else
			{
                to.Insert(index, value);
			}
		}
		
		private void UpdateRemoved(IListModel from, IListModel to, ItemRemovedEventArgs args) 
		{
			// Same echo guard as for adds. After model1 shrinks from 4 to 3, model2 still has 4,
			// so one entry is removed at the same index.
			if (from.Count == to.Count) {
			    // no need to update
			    return;
			}
			int index = args.Index;
            // The index comes from the source list and is applied to the target as is, which
            // relies on the two lists holding the same order.
            to.RemoveAt(index);
		}

		private void UpdateModified(IListModel from, IListModel to, ListModelEventArgs args)
		{
			// A range added by AddRange is appended to the other list under the same count guard
			// as single adds.
			if (args.Type == ListModelEventArgs.ChangeType.Added && from.Count != to.Count)
			{
				ArrayList items = new ArrayList();
				for (int i = args.FirstIndex; i <= args.LastIndex; i++)
				{
					items.Add(from[i]);
				}
				to.AddRange(items);
			}
			// BeforeRemoved comes from Clear while both lists still hold their items, so counts
			// cannot stop the echo; the flag ignores the one the other list's Clear raises.
			else if (args.Type == ListModelEventArgs.ChangeType.BeforeRemoved && !clearing)
			{
				clearing = true;
				to.Clear();
				clearing = false;
			}
		}

		private void UpdateChanged(IListModel from, IListModel to, ItemChangedEventArgs args) 
		{
			int index = args.Index;
			// The comparison on object is by reference, so an equal but distinct object is copied
			// again. After the copy the references match, which ends the echo from the target's
			// ItemChanged.
			if (to[index] != from[index])
			{
			    to[index] = from[index];
			}
		}
	}
}
