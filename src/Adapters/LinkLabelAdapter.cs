/*
 * Binds a link label to a command: a click invokes the command, and the label's Enabled follows
 * the command's enabled value model.
 */
using System;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters
{
	public class LinkLabelAdapter
	{
		private ICommand command;

		public LinkLabelAdapter(LinkLabel control, ICommand command)
		{
			this.command = command;
			control.Click += new EventHandler(control_Click);
			BindingUtilities.ConnectProperties(command.EnabledValueModel, "Value", control, "Enabled");
		}

		private void control_Click(object sender, EventArgs e)
		{
			command.Invoke();
		} 
	}
}
