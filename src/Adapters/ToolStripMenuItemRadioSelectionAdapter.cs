/*
 * Keeps a menu item's check mark equal to whether a shared value model holds one particular
 * choice. Several adapters on the same model with different choices therefore behave as a radio
 * group.
 */
using System;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters
{
	/// <summary>
	/// Binds a tool strip menu item to a value model as a radio choice: the item is checked
	/// while the model holds the choice, and clicking it sets the model to the choice.
	/// </summary>
	internal class ToolStripMenuItemRadioSelectionAdapter
	{
        private ToolStripMenuItem control;
        private IValueModel model;
		private Object choice;

		public ToolStripMenuItemRadioSelectionAdapter(ToolStripMenuItem control, IValueModel model, Object choice)
		{
            this.control = control;
            this.model = model;
			this.choice = choice;
			// Syncs the check state before subscribing so the item starts correct; later model
			// changes, including those caused by this item's own click, re-run the same
			// comparison.
			UpdateControl();
			control.Click += new EventHandler(control_Click);            
            model.ValueChanged += new EventHandler(model_ValueChanged);
		}

        private void model_ValueChanged(object sender, EventArgs e)
        {
            UpdateControl();
        }

		private void UpdateControl()
		{
            // Object.Equals is used, so equal boxed values match and a null choice is checked
            // while the model holds null.
            control.Checked = Object.Equals(model.Value, choice);
        }

        private void control_Click(object sender, EventArgs e)
        {
            model.Value = choice;
        }
	}
}
