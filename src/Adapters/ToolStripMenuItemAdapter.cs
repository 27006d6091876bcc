/*
 * Binds a ToolStripMenuItem to a command. A click invokes the command, and the item's Enabled
 * state follows the command's enabled value model through a property connector. The adapter holds
 * the command so the click handler can reach it.
 */
using System.Windows.Forms;

using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters
{
	/// <summary>
	/// Wraps a <see cref="ToolStripMenuItem"/> so that it uses a <see cref="ICommand"/> model instance
	/// to handle clicks and monitor those for enabling.
	/// </summary>
	internal class ToolStripMenuItemAdapter
	{
        /// <summary>
        /// The command controlled by this adapter.
        /// </summary>
        private ICommand command;
        
        /// <summary>
		/// Creates a new instance for wrapping the given <paramref name="control"/> instance so
		///	that it uses the given <paramref name="command"/> model for handling clicks and monitoring
		///	them for updated state.
		/// </summary>
		public ToolStripMenuItemAdapter(ToolStripMenuItem control, ICommand command) 
		{
			this.command = command;
			control.Click += new System.EventHandler(control_Click);
            // The connector copies the model's Value into the item's Enabled right away and again
            // on each change. It reacts to changes on either side wherever a matching "Changed"
            // event exists.
            BindingUtilities.ConnectProperties(command.EnabledValueModel, "Value", control, "Enabled");
        }

        /// <summary>
        /// Handle the command <see cref="ICommand.Invoke"/>
        /// </summary>
        private void control_Click(object sender, System.EventArgs e)
		{
			// Invoke is called whatever the command's state. It relies on the menu item not
			// raising Click while it is disabled.
			command.Invoke();
		}
	}
}
