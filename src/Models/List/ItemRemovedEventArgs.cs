/*
 * An immutable event payload that carries a removed list item and the position it was removed
 * from. Handlers such as ListModelConnector use the position to remove the entry at the same index
 * in another list, so the index has to describe the list as it was before the removal.
 */
using System;

namespace Ralvelia.AppScan.Binding.Models.List
{
	/// <summary>
	/// <para>
	///		Object containing data for an <see cref="IListModel.ItemRemoved"/> event.
	/// </para>
	/// </summary>
	public class ItemRemovedEventArgs : EventArgs
	{
		#region Private Members
		/// <summary>
		/// The item that was removed.
		/// </summary>
		private object item;
		/// <summary>
		/// The index of the item that was removed.
		/// </summary>
		private int index;
		#endregion 

		#region Constructors & Finalizer
		/// <summary>
		/// <para>
		///		Creates a new <see cref="ItemRemovedEventArgs"/> object with the given item
		///		and index.
		/// </para>
		/// </summary>
		/// <param name="item">The item that was removed.</param>
		/// <param name="index">The index of the item that was removed.</param>
		public ItemRemovedEventArgs(object item, int index)
		{
			this.item = item;
			this.index = index;
		}
		#endregion

		#region Properties 
		/// <summary>
		/// <para>
		///		Gets the item that was removed.
		/// </para>
		/// </summary>
		public object Item 
		{
			get
			{
				return item;
			}
		}

		/// <summary>
		/// <para>
		///		Gets the index of the item that was removed.
		/// </para>
		/// </summary>
		public int Index 
		{
			get
			{
				return index;
			}
		}
		#endregion 
	}
}
