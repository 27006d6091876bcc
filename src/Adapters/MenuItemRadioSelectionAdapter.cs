/*
 * Binds one radio-style MenuItem to one possible value of a shared value model. A group is built
 * from several instances over the same model, each with its own choice. A click writes that
 * instance's choice into the model. The model's ValueChanged then reaches every instance in the
 * group, and each one re-checks its item, so only the item whose choice equals the model value
 * stays checked.
 */
using System;
using System.Windows.Forms;

using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters
{
	/// <summary>
	/// A controller for a group of <see cref="MenuItem"/> controls having a radio style, each
	/// representing a different value in the range of the controlled value model.
	/// </summary>
	public class MenuItemRadioSelectionAdapter 
	{
		#region Private Members
        /// <summary>
        /// The menu item controlled by this adapter.
        /// </summary>
        private MenuItem control;
        /// <summary>
        /// The model holding the value to control.
        /// </summary>
        private IValueModel model;
        /// <summary>
        /// The value to which this control corresponds.
        /// </summary>
		private object choice;
		#endregion

		#region Constructors & Finalizer
		/// <summary>
		/// <para>
		///		Creates a new instance for controlling the given <see cref="MenuItem"/>
		///		control with the given value model and choice.
		/// </para>
		/// </summary>
		/// <param name="control">The <see cref="MenuItem"/> control to control.</param>
		/// <param name="model">The value model to bind the control to.</param>
		/// <param name="choice"> The value to which this control corresponds.</param>
		public MenuItemRadioSelectionAdapter(MenuItem control, IValueModel model, Object choice) 
		{
			this.control = control;
			this.model = model;
			this.choice = choice;

			// Runs before the handlers are attached, so the item shows the model's current value
			// right away.
			UpdateControl();

			control.Click += new EventHandler(control_Click);
			model.ValueChanged += new EventHandler(model_ValueChanged);
		}
		#endregion

		#region Event Handling
		/// <summary>
		/// Handles changes to the model.
		/// </summary>
		private void model_ValueChanged(Object sender, EventArgs e) 
		{
			UpdateControl();
		}

		/// <summary>
		/// Updates the status of the control.
		/// </summary>
		private void UpdateControl() 
		{
			// Object.Equals handles nulls, so a null choice is checked when the model value is
			// null, and a null model value unchecks every non-null choice.
			control.Checked = Object.Equals(model.Value, choice);
		}

		/// <summary>
		/// The user has acted on the control.
		/// </summary>
		private void control_Click(Object sender, EventArgs e) 
		{
			// The item's Checked state is not set here. It follows from the model's ValueChanged,
			// which calls UpdateControl.
			model.Value = choice;
		}
		#endregion
	}
}
