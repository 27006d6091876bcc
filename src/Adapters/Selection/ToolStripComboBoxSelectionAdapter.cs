/*
 * Links a single-selection model to a tool strip combo box. The base adapter reads and writes the
 * selection through SelectedViewItem, which maps straight onto the box's SelectedItem. Each
 * SelectedIndexChanged from the box is reported back through OnControlSelectionChanged.
 */
using System;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters.Selection
{
	/// <summary>
	/// Binding adapter between selection model and tool strip combo box
	/// </summary>
	public class ToolStripComboBoxSelectionAdapter : SingleSelectionAdapter
	{
		private ToolStripComboBox comboBox;
		
		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="context">adapter context</param>
		/// <param name="comboBox">managed tool strip combo box</param>
		/// <param name="model">selection model</param>
		public ToolStripComboBoxSelectionAdapter(AdapterContext context, ToolStripComboBox comboBox, IValueModel model) : base(context, model)
		{
			this.comboBox = comboBox;
			comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
		}

		/// <summary>
		/// Get/Set current selected item
		/// </summary>
		protected override object SelectedViewItem
		{
			get
			{
				return comboBox.SelectedItem;
			}
			set
			{
				// Setting SelectedItem can raise SelectedIndexChanged, which leads back into
				// OnControlSelectionChanged.
				comboBox.SelectedItem = value;
			}
		}

		/// <summary>
		/// Combobox selected index changed handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnControlSelectionChanged();
		}
	}
}
