/*
 * Links a classic MenuItem to a command the same way ToolStripButtonAdapter does: clicks invoke
 * the command and EnabledValueModel is tied to the item's Enabled property.
 */
using System;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters
{
	public class MenuItemAdapter
	{
		ICommand command;
		
		public MenuItemAdapter( MenuItem control, ICommand command )
		{
			this.command = command;
			control.Click += new EventHandler(control_Click);
			BindingUtilities.ConnectProperties(command.EnabledValueModel, "Value", control, "Enabled");
		}
		
		#region Code for updating the model by the view
		
		private void control_Click(object sender, EventArgs e)
		{
			command.Invoke();
		}
		
		#endregion
	}
}
