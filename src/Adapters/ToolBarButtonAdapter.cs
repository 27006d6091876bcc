/*
 * Binds a ToolBarButton to a command. The button's Enabled state follows the command, and a click
 * on that button invokes it. Clicks arrive through the parent ToolBar's ButtonClick event, which
 * fires for every button on it, so the handler filters by the button reference. When
 * ReplaceButtonWhenDisabling is set, disabling swaps the button for a copy at the same position,
 * and the adapter then tracks the copy.
 */
using System;
using System.Windows.Forms;

using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters
{
	/// <summary>
	/// <para>
	///		Adapts a <see cref="ToolBarButton"/> to a <see cref="ICommand"/> object.
	/// </para>
	/// </summary>
	public class ToolBarButtonAdapter
	{
		#region Private Members
		/// <summary>
		///	The command model.
		/// </summary>
		private ICommand command;
		/// <summary>
		///	The button model.
		/// </summary>
		private ToolBarButton button;
		/// <summary>
		///	Indicates whether the <see cref="ToolBarButton"/> should be replaced when the
		///	command is disabled.
		/// </summary>
		private bool replaceButtonWhenDisabling;
        #endregion 

		#region Properties
		/// <summary>
		///	Indicates whether the <see cref="ToolBarButton"/> should be replaced when the
		///	command is disabled.
		/// </summary>
		public bool ReplaceButtonWhenDisabling
		{
			get
			{
				return this.replaceButtonWhenDisabling;
			}
			set
			{
				this.replaceButtonWhenDisabling = value;
			}
		}
        #endregion 

        #region Constructors & Finalizer
        /// <summary>
		/// <para>
		///		Creates a new <see cref="ToolBarButtonAdapter"/> instance that adapts the given
		///		<see cref="ToolBarButton"/> instance to a <see cref="ICommand"/> object.
		/// </para>
		/// </summary>
		public ToolBarButtonAdapter(ToolBarButton control, ICommand command) 
		{
			// The button must already be on a ToolBar, because its Parent is used right away to
			// subscribe to ButtonClick.
			button = control;
			this.command = command;
			
			control.Parent.ButtonClick += new ToolBarButtonClickEventHandler(ToolBar_ButtonClick);
			// The current state is copied once here, and later changes arrive through the value
			// model handler below.
			button.Enabled = command.Enabled;
			command.EnabledValueModel.ValueChanged += new EventHandler(EnabledValueModel_ValueChanged);
		}
		#endregion
		
		#region Event Handling
		/// <summary>
		///	Invokes the command when the adapted button is clicked.
		/// </summary>
		private void ToolBar_ButtonClick(Object sender, ToolBarButtonClickEventArgs e)
		{
			// Compares references because ButtonClick is shared by all buttons on the toolbar.
			// After a replacement this compares against the new button.
			if(e.Button == button)
			{
				command.Invoke();
			}
		}
		
		/// <summary>
		///	Handles changes to the enabled status of the command model by changing the
		///	buttons enabled status appropriately.
		/// </summary>
		private void EnabledValueModel_ValueChanged(Object sender, EventArgs e) 
		{
			if (command.Enabled) 
			{
				// Enabling always sets the flag on the current button and never replaces it.
				button.Enabled = true;
				return;
			}

			if (replaceButtonWhenDisabling) 
			{
				// ToolBarButton caches its NativeIndex from the ToolBar it is in.
				// The only way to reset this value is if it is removed from the ToolBar.
				// But in order to remove it, we need a decent index from its containing ToolBar's buttons collection...
				// A simple fix would be to subclass ToolBarButton and catch this reset of NativeIndex
				// ... but since .net compact framework doesn't support that, we'll just have to replace it with a clone.
				ToolBarButton newButton = new ToolBarButton();
				// Text, ImageIndex, Style, ToolTipText and Visible are the properties carried over
				// to the copy.
				newButton.Text = button.Text;
				newButton.ImageIndex = button.ImageIndex;
				newButton.Style = button.Style;
				newButton.ToolTipText = button.ToolTipText;
				newButton.Visible = button.Visible;
				newButton.Enabled = false;

				ToolBar toolbar = button.Parent;
				// Layout is suspended so the removal and the insertion are laid out once, not
				// twice.
				toolbar.SuspendLayout();

				// The old button's position is found first, so the copy takes exactly the same
				// slot.
				int index = toolbar.Buttons.IndexOf(button);
				toolbar.Buttons.RemoveAt(index);
				toolbar.Buttons.Insert(index, newButton);
				toolbar.ResumeLayout();

				// The field now refers to the copy, so later click filtering and enable or disable
				// changes go to it. The ButtonClick subscription stays valid because the copy sits
				// on the same toolbar.
				button = newButton;
			} 
			else 
			{
				button.Enabled = false;
			}
		}
		#endregion
	}
}
