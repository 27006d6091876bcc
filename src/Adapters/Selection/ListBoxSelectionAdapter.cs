/*
 * Uses the selected rows of a multi-select ListBox as the view selection. Changes made in the
 * control make the base adapter read SelectedViewItems. The base applies model changes item by
 * item through SelectViewItem and DeselectViewItem. These two methods find an item by its display
 * text rather than by reference.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models.List;

namespace Ralvelia.AppScan.Binding.Adapters.Selection
{
	/// <summary>
	/// Adapts a <see cref="ListBox"/> to use its row selection as the view selection.
	/// </summary>
	public class ListBoxSelectionAdapter : MultiSelectionAdapter
	{
		#region Private Members
        /// <summary>
		/// The list box controlled by this adapter.
		/// </summary>
		private ListBox listBox;
		#endregion 

		#region Constructors & Finalizer
		/// <summary>
		/// <para>
		///		Creates a new <see cref="ListBoxSelectionAdapter"/> instance for the given
		///		list box with the given selection.
		/// </para>
		/// </summary>
		/// <param name="context">The model-binding context.</param>
		/// <param name="listBox">The <see cref="ListBox"/> to adapter.</param>
		/// <param name="model">The <see cref="IListModel"/> selection model to use.</param>
		public ListBoxSelectionAdapter(AdapterContext context, ListBox listBox, IListModel model) 
			: base(context, model) 
		{
			this.listBox = listBox;

			listBox.SelectedIndexChanged += new EventHandler(listBox_SelectedIndexChanged);
		}
		#endregion 
		
		#region Methods Override
		/// <summary>
		/// See <see cref="MultiSelectionAdapter.SelectViewItem"/>.
		/// </summary>
		protected override void SelectViewItem(object viewItem)
		{
			// FindStringExact matches the first entry with exactly this text. If two entries show
			// the same text, the first one is always the one affected.
			int itemIndex = listBox.FindStringExact(viewItem.ToString());
			// The selection is set only when it differs, so SelectedIndexChanged is raised only
			// for a real change.
			if (!listBox.GetSelected(itemIndex))
			{
				listBox.SetSelected(itemIndex, true);
			}
		}

		/// <summary>
		/// See <see cref="MultiSelectionAdapter.DeselectViewItem"/>. 
		/// </summary>
		protected override void DeselectViewItem(object viewItem)
		{
			// Same text-based lookup and change guard as in SelectViewItem, in the deselecting
			// direction.
			int itemIndex = listBox.FindStringExact(viewItem.ToString());
			if (listBox.GetSelected(itemIndex))
			{
				listBox.SetSelected(itemIndex, false);
			}
		}

		/// <summary>
		/// Overriden.
		/// </summary>
		protected override IList SelectedViewItems
		{
			get 
			{
				// The selection is copied into a new list, so later changes in the control do not
				// alter a list that was already returned.
				IList selectedItems = new ArrayList();
				foreach (Object item in listBox.SelectedItems) 
				{
					selectedItems.Add(item);
				}
				return selectedItems;	
			} 
		}
		#endregion 

		#region Event Handling
		/// <summary>
		/// <para>
		///		Called when the selected items of the list box change.
		/// </para>
		/// <para>
		///		We call <see cref="MultiSelectionAdapter.OnViewSelectionChanged"/> to notify
		///		the PM of the change in selection state.
		/// </para>
		/// </summary>
		private void listBox_SelectedIndexChanged(Object sender, EventArgs e) 
		{
			// SelectedIndexChanged is also raised by the SetSelected calls above, so changes
			// driven by the model are reported back as well.
			OnViewSelectionChanged();
		}
		#endregion
	}
}
