/*
 * Binds a ListBox to a list model. The base ListControlAdapter keeps the control's entries in step
 * with the model and optionally formats them with an item renderer. This subclass only tells the
 * base where the ListBox keeps its entries.
 */
using System.Collections;
using System.Windows.Forms;

using Ralvelia.AppScan.Binding.Models.List;

namespace Ralvelia.AppScan.Binding.Adapters
{
	/// <summary>
	/// Wraps a <see cref="ListBox"/> instance as a model value model in such a manner that changes to the item collection
	/// model are reflected by the <see cref="ListBox"/>.
	/// </summary>
	public class ListBoxAdapter : ListControlAdapter 
	{
		#region Constructors & Finalizer
		/// <summary>
		/// Creates a new instance wrapping the entire <paramref name="items"/> collection in
		/// the given <paramref name="control"/> <see cref="ListBox"/> instance.
		/// </summary>
		/// <param name="control">The <see cref="ListBox"/> instance to wrap.</param>
		/// <param name="items">The collection to wrap in the <see cref="ListBox"/> instance.</param>
		public ListBoxAdapter(ListBox control, IListModel items) : base(control, items) {}
		/// <summary>
		/// Creates a new instance wrapping the entire <paramref name="items"/> collection in
		/// the given <paramref name="control"/> <see cref="ListBox"/> instance, using the given <paramref name="itemRenderer"/>
		/// object to create the string representations to appear in the control.
		/// </summary>
		/// <param name="control">The <see cref="ListBox"/> instance to wrap.</param>
		/// <param name="items">The collection to wrap in the <see cref="ListBox"/> instance.</param>
		/// <param name="itemRenderer">The item renderer used to create the string representations.</param>
		public ListBoxAdapter(ListBox control, IListModel items, ListControlItemRenderer itemRenderer) : base(control, items, itemRenderer) {}
		#endregion 

		#region Methods Override
		/// <summary>
		/// See <see cref="ListControlAdapter.ControlItems"/>
		/// </summary>
		protected override IList ControlItems 
		{
			get 
			{
				// ListBox.Items is an ObjectCollection, which implements IList, so the base
				// adapter can add, insert and remove entries through it directly. The base field
				// control is cast back to ListBox, which the constructors guarantee.
				return ((ListBox) control).Items; 
			}
		}
		#endregion 
	}
}
