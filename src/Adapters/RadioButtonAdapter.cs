/*
 * Keeps one radio button and one choice of a value model in step: when the button becomes checked
 * the choice is written into the model, and when the model's value equals the choice the button is
 * checked.
 */
using System;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters
{
	public class RadioButtonAdapter
	{
		RadioButton control;
		IValueModel model;
		object choice;

		public RadioButtonAdapter(RadioButton control, IValueModel model, object choice)
		{
			this.control = control;
			this.model = model;
			this.choice = choice;
			
			// Syncs the button before either handler is attached, so this initial check does not
			// write back to the model.
			UpdateControl();
			control.CheckedChanged += new EventHandler(control_CheckedChanged);
			model.ValueChanged += new EventHandler(model_ValueChanged);
		}

		#region Code for updating the model by the view
		
		private void control_CheckedChanged(object sender, EventArgs e)
		{
			UpdateModel();
		}
		
		#endregion
		
		#region Code for updating the view by the model
		
		private void model_ValueChanged(object sender, System.EventArgs e)
		{
			UpdateControl();
		}
		
		#endregion
		
		private void UpdateModel()
		{
			// Only the checked side acts: unchecking a button, as when a sibling gets checked,
			// leaves the model alone.
			if (control.Checked)
			{
				model.Value = choice;
			}
		}
		
		private void UpdateControl()
		{
			// Object.Equals treats two nulls as equal, so a null choice checks the button while
			// the model holds null; a non-matching value never unchecks it here.
			if (Object.Equals(model.Value, choice))
			{
				control.Checked = true;
			}
		}
	}
}
