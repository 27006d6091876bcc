/*
 * Binds a WinForms Button to a command. Clicking invokes the command, and the button's Enabled
 * property is kept in step with the command's enabled value model through a property connector.
 */
using System;
using System.Windows.Forms;

using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters
{
	/// <summary>
	/// <para>
	///		Adapts a <see cref="Button"/> to a <see cref="ICommand"/> model.
	/// </para>
	/// </summary>
	public class ButtonAdapter
	{
		#region Private Members
		/// <summary>
		///	The command model.
		/// </summary>
		private ICommand command;
        #endregion 

        #region Constructors & Finalizer
        /// <summary>
		/// <para>
		///		Creates a new <see cref="ButtonAdapter"/> instance that adapts the given
		///		<see cref="Button"/> instance to a <see cref="ICommand"/> object.
		/// </para>
		/// </summary>
		public ButtonAdapter(Button control, ICommand command) 
		{
			this.command = command;
			control.Click += new EventHandler(control_Click);
			// The connector sets Enabled from the model immediately and updates it whenever the
			// model's Value changes.
			BindingUtilities.ConnectProperties(command.EnabledValueModel, "Value", control, "Enabled");
		}
		#endregion 

		#region Event Handling
		/// <summary>
		///	Invokes the command's <see cref="ICommand.Invoke"/>.
		/// </summary>
		private void control_Click(Object sender, EventArgs e)
		{
			// No enabled check is made here. A disabled Button does not raise Click.
			command.Invoke();
		}
		#endregion
	}
}
