/*
 * Links a ToolStripButton to a command: each click invokes the command, and a property connector
 * ties the command's EnabledValueModel.Value to the button's Enabled property.
 */
using System;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters
{
	public class ToolStripButtonAdapter
	{
		private ICommand command;
		
		public ToolStripButtonAdapter( ToolStripButton control, ICommand command )
		{
			this.command = command;
			// The Click subscription references this adapter, keeping it reachable for as long as
			// the button is.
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
