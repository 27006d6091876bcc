/*
 * Binds a list box's selected item to a single-selection value model. Each SelectedIndexChanged is
 * reported to the base SingleSelectionAdapter, which reads and writes the item through
 * SelectedViewItem.
 */
using System;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters.Selection
{
	public class ListBoxSingleSelectionAdapter : SingleSelectionAdapter
	{
		private ListBox listBox;

		public ListBoxSingleSelectionAdapter(AdapterContext context, ListBox listBox, IValueModel model) : base(context, model)
		{
			this.listBox = listBox;
			// Every index change reaches the base class, including one caused by this adapter
			// setting SelectedItem.
			this.listBox.SelectedIndexChanged += new EventHandler(listBox_SelectedIndexChanged);
		}

		protected override object SelectedViewItem
		{
			get { return listBox.SelectedItem; }
			set { listBox.SelectedItem = value; }
		}

		private void listBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			base.OnControlSelectionChanged();		
		}
	}
}
