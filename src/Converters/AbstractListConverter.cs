/*
 * Base for list models that show another list model's items in converted form. Subclasses provide
 * the two conversions. Every read through the indexer or the enumerator converts from the subject.
 * Add, Insert, Remove, Contains, IndexOf and indexer writes convert to the subject. Count, the
 * flags and the sync members are taken from the subject unchanged. All four change events of the
 * subject are re-raised with this converter as the sender; the single-item events carry the items
 * converted from the subject, and the range events are passed on exactly as received.
 */
using System;
using System.Collections;

using Ralvelia.AppScan.Binding.Models;
using Ralvelia.AppScan.Binding.Models.List;

namespace Ralvelia.AppScan.Binding.Converters
{
	/// <summary>
	/// <para>
	///		Defines the default behaviour of a <see cref="IListModel"/> used by presentation 
	///		models to present collections of objects in a way that is appropriate for PM
	///		operation.
	/// </para>
	/// <para>
	///		These models, typically, define a <see cref="IListModel"/> of items that needs
	///		to be modified in some way to be later wrapped by the real <see cref="IListModel"/>
	///		held by the presentation model.
	/// </para>
	/// </summary>
	/// <seealso cref="IListModel"/>
	public abstract class AbstractListConverter : IListModel 
	{
		#region Abstract
		/// <summary>
		/// This method should convert a value of a subject item to the value of this model item.
		/// The resulting value is exposed by this model.
		/// </summary>
		/// <param name="subjectValue">The subject item's value.</param>
		protected abstract object ConvertFromSubject(Object subjectValue);

		/// <summary>
		/// This method should convert the value of this model item to the value of a subject item.
		/// The resulting value is stored in the subject's model.
		/// </summary>
		/// <param name="value">The value to set the subject item to.</param>
		protected abstract object ConvertToSubject(Object value);
		#endregion 

		#region Event (On Change) pattern
		/// <seealso cref="IListModel.ItemAdded"/>
		public event EventHandler ItemAdded;
		/// <seealso cref="IListModel.ItemRemoved"/>
		public event EventHandler ItemRemoved;
		/// <summary>
		/// <seealso cref="IListModel.ItemChanged"/>
		/// </summary>
		public event EventHandler ItemChanged;

		/// <summary>
		/// <seealso cref="IListModel.ItemsModified"/>
		/// </summary>
		public event EventHandler ItemsModified;
		#endregion 
		
		#region Private Members
		/// <summary>
		/// Holder for the model being converted.
		/// </summary>
		private IListModel subjectModel;
		#endregion 
		
		#region Constructors & Finalizer
		/// <summary>
		/// <para>
		///		Creates an <see cref="AbstractListConverter"/> that converts the items of
		///		the given subject item model.
		/// </para>
		/// </summary>
		/// <param name="subjectModel">The holder of the subject object.</param>
		protected AbstractListConverter(IListModel subjectModel) 
		{
			// The subject is stored before subscribing, so forwarded events can always reach it.
			this.subjectModel = subjectModel;

			// Subscriptions are made once, at construction, and are never removed in this class.
			subjectModel.ItemAdded += new EventHandler(subjectModel_ItemAdded);
			subjectModel.ItemRemoved += new EventHandler(subjectModel_ItemRemoved);
			subjectModel.ItemChanged += new EventHandler(subjectModel_ItemChanged);
			subjectModel.ItemsModified += new EventHandler(subjectModel_ItemsModified);
		}
		#endregion 
		
		#region IListModel properties
		/// <summary>
		/// Delegates logic to model held.
		/// </summary>
		/// <seealso cref="IListModel.IsReadOnly"/>
		public bool IsReadOnly 
		{
			get 
			{
				return subjectModel.IsReadOnly;
			}
		}

		/// <summary>
		/// Delegates logic to model held.
		/// </summary>
		/// <seealso cref="IListModel.IsFixedSize"/>
		public bool IsFixedSize 
		{
			get 
			{
				return subjectModel.IsFixedSize;
			}
		}
		#endregion

		#region IListModel Methods
		/// <seealso cref="IListModel.AddRange"/>
		public void AddRange(IList items)
		{
			// Each item is converted to the subject's form, as Add does.
			ArrayList subjectItems = new ArrayList();
			foreach (object item in items)
			{
				subjectItems.Add(ConvertToSubject(item));
			}
			subjectModel.AddRange(subjectItems);
		}

		/// <seealso cref="IListModel.Clear"/>
		public void Clear()
		{
			subjectModel.Clear();
		}	
			
		/// <seealso cref="IListModel.Add"/>
		public int Add(object value)
		{
			// The returned index is the subject's index. It is valid for this model because the
			// two lists share positions.
			return subjectModel.Add(ConvertToSubject(value));
		}

		/// <seealso cref="IListModel.Contains"/>
		public bool Contains(object value)
		{
			// The value is converted to subject form first, so matching follows the subject's
			// equality on converted values.
			return subjectModel.Contains(ConvertToSubject(value));
		}

		/// <seealso cref="IListModel.IndexOf"/>
		public int IndexOf(object value)
		{
			return subjectModel.IndexOf(ConvertToSubject(value));
		}

		/// <seealso cref="IListModel.Insert"/>
		public void Insert(int index, object value)
		{
			subjectModel.Insert(index, ConvertToSubject(value));
		}

		/// <seealso cref="IListModel.Remove"/>
		public void Remove(object value)
		{
			subjectModel.Remove(ConvertToSubject(value));
		}

		/// <seealso cref="IListModel.RemoveAt"/>
		public void RemoveAt(int index)
		{
			// Positions are shared with the subject, so no conversion is needed for an index-only
			// removal.
			subjectModel.RemoveAt(index);
		}

		/// <seealso cref="IListModel.this[int]"/>
		public object this[int index]
		{
			get
			{
				// The conversion runs on every read, so nothing converted is cached.
				return ConvertFromSubject(subjectModel[index]);
			}
			set 
			{
				subjectModel[index] = ConvertToSubject(value);
			}
		}
		#endregion

		#region ICollection Methods
		/// <seealso cref="ICollection.Count"/>
		public int Count 
		{
			get 
			{
				// Count is the subject's count because items map one to one.
				return subjectModel.Count;
			}
		}

		/// <seealso cref="ICollection.SyncRoot"/>
		public object SyncRoot 
		{
			get 
			{
				return subjectModel.SyncRoot;
			}
		}

		/// <seealso cref="ICollection.IsSynchronized"/>
		public bool IsSynchronized 
		{
			get 
			{
				return subjectModel.IsSynchronized;
			}
		}

		/// <seealso cref="ICollection.CopyTo"/>
		public void CopyTo(Array array, int index) 
		{
			for (int i = 0; i < Count; i++) 
			{
				// Each element goes through the indexer, so the array receives converted values.
				array.SetValue(this[i], index + i);
			}
		}
		#endregion 

		#region IenumerableMethods
		/// <summary>
		/// This enumerator uses the subject enumerator, converting its value to this model's value.
		/// </summary>
		/// <seealso cref="Enumerator"/>
		public IEnumerator GetEnumerator() 
		{
			// Wraps the subject's enumerator so that each item is converted lazily as Current is
			// read.
			return new Enumerator(this, subjectModel.GetEnumerator());
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Forwards notifications.
		/// </summary>
		private void subjectModel_ItemAdded(Object sender, EventArgs e) 
		{
			if (ItemAdded != null) 
			{
				// The sender becomes this converter, and the item is converted from the subject.
				ItemAddedEventArgs args = (ItemAddedEventArgs) e;
				ItemAdded(this, new ItemAddedEventArgs(ConvertFromSubject(args.Item), args.Index));
			}
		}
		
		/// <summary>
		/// Forwards notifications.
		/// </summary>
		private void subjectModel_ItemRemoved(Object sender, EventArgs e) 
		{
			if (ItemRemoved != null) 
			{
				ItemRemovedEventArgs args = (ItemRemovedEventArgs) e;
				ItemRemoved(this, new ItemRemovedEventArgs(ConvertFromSubject(args.Item), args.Index));
			}
		}
		
		/// <summary>
		/// Forwards notifications.
		/// </summary>
		private void subjectModel_ItemChanged(Object sender, EventArgs e) 
		{
			if (ItemChanged != null) 
			{
				ItemChangedEventArgs args = (ItemChangedEventArgs) e;
				ItemChanged(this, new ItemChangedEventArgs(ConvertFromSubject(args.OldItem), ConvertFromSubject(args.NewItem), args.Index));
			}
		}
		
		/// <summary>
		/// Forwards notifications.
		/// </summary>
		private void subjectModel_ItemsModified(Object sender, EventArgs e) 
		{
			if (ItemsModified != null) 
			{
				ItemsModified(this, e);
			}
		}
		#endregion 

		#region Enumerator
		/// <summary>
		/// <para>
		///		Enumerates this model's items, converting those from the subject model.
		/// </para>
		/// </summary>
		protected class Enumerator : IEnumerator 
		{
			#region Private Members
			/// <summary>
			/// The parent is kept to reach its protected ConvertFromSubject.
			/// </summary>
			private AbstractListConverter parent;
			private IEnumerator subject;
			#endregion 

			#region Constructors & Finalizer
			/// <summary>
			/// <para>
			///		Creates an <see cref="Enumerator"/> for this model, using the given subject
			///		enumerator to enumerate model items.
			/// </para>
			/// </summary>
			public Enumerator(AbstractListConverter parent, IEnumerator subject) 
			{
				this.parent = parent;
				this.subject = subject;
			}
			#endregion 

			#region IEnumerator
			/// <seealso cref="IEnumerator"/>
			public void Reset() 
			{
				subject.Reset();
			}

			/// <seealso cref="IEnumerator.Current"/>
			public object Current 
			{
				get 
				{
					// Converts again on every read of Current, so two reads of the same position
					// give two separate conversion results.
					return parent.ConvertFromSubject(subject.Current);
				}
			}

			/// <seealso cref="IEnumerator.MoveNext"/>
			public bool MoveNext() 
			{
				// Advancing and resetting are left wholly to the subject enumerator.
				return subject.MoveNext();
			}
			#endregion 
		}
		#endregion 
	}
}
