/*
 * Wraps a private ArrayList and raises an event after each single add, insert, removal or
 * replacement, plus one range event for a bulk add and one just before a clear. Every change is
 * reported twice: first through the internal events, then through the public ones. Library
 * adapters that subscribe internally therefore see a change before outside subscribers do.
 * Single-item events carry the item and its index, ItemChanged carries the old and new item, and
 * range events carry a change type with an inclusive first and last index. Both constructors build
 * their own ArrayList, so the model never shares storage with a caller's list.
 */
using System;
using System.Collections;

namespace Ralvelia.AppScan.Binding.Models.List
{
	/// <summary>
	/// Summary description for ArrayListModel.
	/// </summary>
	public class ArrayListModel: IListModel
	{

		/// <summary>
		/// Occurs after an item was added to this model
		/// </summary>
		internal event EventHandler InternalItemAdded;
		/// <summary>
		/// Occurs after an item was removed from this model
		/// </summary>
		internal event EventHandler InternalItemRemoved;
		/// <summary>
		/// Occurs after an item was changed in this model
		/// </summary>
		internal event EventHandler InternalItemChanged;
		/// <summary>
		/// Occurs when a range of model items has been modified
		/// </summary>
		internal event EventHandler InternalItemsModified;
		
		/// <summary>
		/// Occurs after an item was added to this model
		/// </summary>
		public event EventHandler ItemAdded;
		/// <summary>
		/// Occurs after an item was removed from this model
		/// </summary>
		public event EventHandler ItemRemoved;
		/// <summary>
		/// Occurs after an item was changed in this model
		/// </summary>
		public event EventHandler ItemChanged;
		/// <summary>
		/// Occurs when a range of model items has been modified
		/// </summary>
		public event EventHandler ItemsModified;

		/// <summary>
		/// Each group of handlers gets a freshly built args object, so internal and public
		/// subscribers do not receive the same instance.
		/// </summary>
		private void notifyAdded(object item, int index) 
		{
			if (InternalItemAdded != null)
			{
				InternalItemAdded( this, new ItemAddedEventArgs(item, index));
			}
			if (ItemAdded != null)
			{
				ItemAdded( this, new ItemAddedEventArgs(item, index));
			}
		}

		private void notifyRemoved(object item, int index) 
		{
			if (InternalItemRemoved != null)
			{
				InternalItemRemoved( this, new ItemRemovedEventArgs(item, index));
			}
			if (ItemRemoved != null)
			{
				ItemRemoved( this, new ItemRemovedEventArgs(item, index));
			}
		}

		private void notifyChanged(object oldItem, object newItem, int index) 
		{
			if (InternalItemChanged != null)
			{
				InternalItemChanged( this, new ItemChangedEventArgs(oldItem, newItem, index));
			}
			if (ItemChanged != null)
			{
				ItemChanged( this, new ItemChangedEventArgs(oldItem, newItem, index));
			}
		}

		/// <summary>
		/// firstIndex and lastIndex are inclusive; clearing an empty model passes 0 and -1, so
		/// index loops in handlers run zero times.
		/// </summary>
		private void notifyItemsModified(ListModelEventArgs.ChangeType type, int firstIndex, int lastIndex)
		{
			if (InternalItemsModified != null)
			{
				InternalItemsModified( this, new ListModelEventArgs(type, firstIndex, lastIndex));
			}
			if (ItemsModified != null)
			{
				ItemsModified( this, new ListModelEventArgs(type, firstIndex, lastIndex));
			}
		}

		/// <summary>
		/// Only the constructors assign this field, and both give it a new ArrayList, so the
		/// read-only and fixed-size flags come from ArrayList.
		/// </summary>
		private IList list;

		/// <summary>
		/// Ctor. Builds a new model based on ArrayList
		/// </summary>
		public ArrayListModel()
		{
			this.list = new ArrayList();
		}

		/// <summary>
		/// Ctor. Builds a new model based on the given collection
		/// </summary>
		/// <param name="list"></param>
		public ArrayListModel(IList list)
		{
			// The ArrayList constructor copies the elements, so later changes to the caller's list
			// are not seen here, and changes here do not reach it.
			this.list = new ArrayList(list);
		}

		#region IListModel Members

		/// <summary>
		/// Gets a boolean property.. 
		/// if true then this collection is readonly
		/// </summary>
		public virtual bool IsReadOnly
		{
			get { return list.IsReadOnly; }
		}

		/// <summary>
		/// Gets a boolean property.. 
		/// if true then this collection is fixed size
		/// </summary>
		public virtual bool IsFixedSize
		{
			get { return list.IsFixedSize; }
		}

		/// <summary>
		/// Add the given object to this collection. 
		/// returns: The position into which the new element was inserted.
		/// </summary>
		/// <param name="value">The object to add to the collection.</param>
		/// <returns>The position into which the new element was inserted</returns>
		public virtual int Add(object value) 
		{
			// The index is taken before adding because the new item lands at the old count;
			// ArrayList.Add returns that same position, e.g. 3 for a list that held three items.
			int index = list.Count;
			int retValue = list.Add(value);
			notifyAdded(value, index);
			return retValue;
		}

		/// <summary>
		/// Add all the items in this collection
		/// </summary>
		/// <param name="items">The items to add</param>
		public void AddRange(IList items) 
		{
			// Only one ItemsModified event of type Added is raised, not one ItemAdded per item;
			// adding 2 items to a model of 3 reports the range 3 to 4.
			int count = this.Count;
			foreach(object item in items) 
			{
				list.Add(item);
			}
			// With an empty input, last is count - 1, which is below count, so no event is raised.
			int last = count + items.Count - 1;
			if (last >= count) 
			{
				notifyItemsModified(ListModelEventArgs.ChangeType.Added, count, last);
			}
		}

		/// <summary>
		/// Returns true if the collection contains an item with the same value
		/// </summary>
		/// <param name="value">The object to check.</param>
		/// <returns>true if the collection contains an item with the specified value</returns>
		public virtual bool Contains(object value)
		{
			return list.Contains(value);
		}
        
		/// <summary>
		/// Removes all element from the collection
		/// </summary>
		public virtual void Clear()
		{
			// The event fires before the items go, so handlers can still read them at indices 0 to
			// Count - 1; nothing is raised after the clear itself.
			notifyItemsModified(ListModelEventArgs.ChangeType.BeforeRemoved, 0, Count-1);
			list.Clear();
		}

		/// <summary>
		/// Returns the zero-based index of the first 
		/// occurrence of an item with the specified value in the collection
		/// </summary>
		/// <param name="value">The object to locate in the collection.</param>
		/// <returns>The zero-based index of the first occurrence of an item with the specified value in the collection</returns>
		public virtual int IndexOf(object value) 
		{
			return list.IndexOf(value);
		}
        
		/// <summary>
		/// Adds an item to the collection at the specified index. 
		/// </summary>
		/// <param name="index">The zero-based index location at which to insert the item.</param>
		/// <param name="value">The object to insert into the collection.</param>
		public virtual void Insert(int index, object value) 
		{
			list.Insert(index, value);
			// Raised after the insert, so a handler finds the new item at index and the former
			// occupant shifted up by one.
			notifyAdded(value, index);
		}

		/// <summary>
		/// Removes the first occurrence of an item with the specified value from the collection
		/// </summary>
		/// <param name="value">The object to remove from the collection.</param>
		public virtual void Remove(object value)
		{
			// The index must be found before removal because the event reports where the item was;
			// an absent value leaves the list unchanged and raises nothing.
			int index = list.IndexOf (value);
			if (index < 0)
			{
				return;
			}
			// Like IndexOf, Remove takes the first equal occurrence, so the reported index matches
			// the item actually removed.
			list.Remove(value);
			notifyRemoved(value, index);
		}
        
		/// <summary>
		/// Removes the item at the specified index from the collection
		/// </summary>
		/// <param name="index">The zero-based index of the item to remove.</param>
		public virtual void RemoveAt(int index) 
		{
			// Reading through the indexer first keeps the removed item for the event; a bad index
			// throws here, before anything changes.
			object item = this[index];
			list.RemoveAt(index);
			notifyRemoved(item, index);
		}
        
		/// <summary>
		/// Gets or sets the element at the specified index
		/// </summary>
		public virtual object this[int index] 
		{
			get { return list[index]; } 
			set 
			{ 
				// The old item is read before the overwrite so ItemChanged can report both values;
				// the event fires even when the new value equals the old one.
				object oldItem = this[index];
				list[index] = value; 
				notifyChanged(oldItem, value, index);
			}
		}

		#endregion

		#region ICollection Members

		/// <summary>
		/// Gets the number of elements in the collection
		/// </summary>
		public virtual int Count
		{
			get { return list.Count; }
		}

		/// <summary>
		/// Copies the entire collection to a one-dimensional array 
		/// </summary>
		/// <param name="array">The one-dimensional that is the destination of the elements copied from.</param>
		/// <param name="index">The zero-based index in the source where copying should start</param>
		public virtual void CopyTo(Array array, int index)
		{
			list.CopyTo(array, index);
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the IList
		/// </summary>
		public virtual object SyncRoot
		{
			get { return list.SyncRoot; }
		}

		/// <summary>
		/// Gets a value indicating whether the IList is synchronized.
		/// </summary>
		public virtual bool IsSynchronized
		{
			get { return list.IsSynchronized; }
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Returns an enumerator that can iterate through a collection
		/// </summary>
		/// <returns></returns>
		public virtual IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}

		#endregion

	}
}
