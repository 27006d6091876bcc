/*
 * Supplies the combo-box side of single selection: the base SingleSelectionAdapter reads and
 * writes SelectedViewItem, which maps straight to ComboBox.SelectedItem, and each
 * SelectedIndexChanged from the control is forwarded to OnControlSelectionChanged.
 */
using System;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models;
using Ralvelia.AppScan.Binding.Models.List;

namespace Ralvelia.AppScan.Binding.Adapters.Selection
{
	public class ComboBoxSelectionAdapter : SingleSelectionAdapter
	{
		private ComboBox comboBox;
		
		public ComboBoxSelectionAdapter(AdapterContext context, ComboBox comboBox, IValueModel model) : base(context, model)
        {
            this.comboBox = comboBox;
            comboBox.SelectedIndexChanged += comboBox_SelectedIndexChanged;
        }
		
		protected override object SelectedViewItem
		{
			get { return comboBox.SelectedItem; }
			// Setting SelectedItem raises SelectedIndexChanged when the index actually changes, so
			// writes from the base class come back through the handler.
			set { comboBox.SelectedItem = value; }
		}
		
		private void comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OnControlSelectionChanged();
		}
	}
}
