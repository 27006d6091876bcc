/*
 * Adapts the list view adapter to a VirtualListView: items are read from and added to the
 * control's VirtualItems collection.
 */
using System.Collections;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Models.List;
using Ralvelia.AppScan.Gui.UserControls;

namespace Ralvelia.AppScan.Binding.Adapters
{
	/// <summary>
	/// Adapter between IModelList and VirtualListView
	/// </summary>
	public class VirtualListViewAdapter : AbstractListViewAdapter
	{	
		public VirtualListViewAdapter(VirtualListView listView, IListModel model)
			: base(listView, model) 
		{
			// listView is a base-class field; it is assigned the same control that was passed to
			// the base constructor.
			this.listView = listView;
		}

		public VirtualListViewAdapter(VirtualListView listView, IListModel model, ListViewItemRenderer renderer)
			: base(listView, model, renderer) 
		{
			this.listView = listView;
		}

		/// <summary>
		/// Get list of items in control
		/// </summary>
		protected override IList ControlItems
		{ 
			// The cast relies on listView still holding the VirtualListView given to the
			// constructor.
			get { return ((VirtualListView) listView).VirtualItems; }
		}

		/// <summary>
		/// Add new list view items to the control's underling collection.
		/// </summary>
		/// <param name="viewItems">list view items to add</param>
		protected override void AddItems(ListViewItem[] viewItems)
		{
			((VirtualListView) listView).VirtualItems.AddRange(viewItems);
		}
	}
}
