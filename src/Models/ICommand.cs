/*
 * Command that a view can fire through Invoke. Its enabled state is also offered as a value model
 * so that adapters such as LinkLabelAdapter can bind a control's Enabled to it.
 */
using System;

namespace Ralvelia.AppScan.Binding.Models
{
	/// <summary>
	/// Description of a command that is either a link label, push buttun, tool strip
	/// menu button, etc...
	/// </summary>
	public interface ICommand
	{
		bool Enabled { get; set; }

		/// <summary>
		/// Returns the model whose value determines the enabled property of this command
		/// model.
		/// </summary>
		IValueModel EnabledValueModel { get; }

		Action Action { get; set; }

		/// <summary>
		/// Called by the view when the user decides to fire the command.
		/// </summary>
		void Invoke();		
	}
}
