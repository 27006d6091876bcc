/*
 * Holds two process-wide events raised before and after a command action runs. Any code can
 * subscribe. Only code in this assembly can raise them through the internal Fire methods, and each
 * raise wraps the action in a new BindingEventArgs.
 */
using System;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding
{
	/// <summary>
	/// Contains all static events in the model binding framework
	/// </summary>
	public sealed class BindingEvents
	{
		#region Public static events

		#region CommandInvoking event
		public static event EventHandler<BindingEventArgs> CommandInvoking = null;
		/// <summary>
		/// The null check skips building event args when nobody is subscribed.
		/// </summary>
		internal static void FireCommandInvoking(Object sender, Binding.Models.Action action) 
		{
			if (CommandInvoking != null) 
			{
				CommandInvoking(sender, new BindingEventArgs(action));
			}
		}

		/// <summary>
		/// This is the counterpart of CommandInvoking and is raised through FireCommandInvoked with
		/// the same kind of arguments.
		/// </summary>
		public static event EventHandler<BindingEventArgs> CommandInvoked = null;
		internal static void FireCommandInvoked(Object sender, Binding.Models.Action action)
		{
			if (null != CommandInvoked)
			{
				CommandInvoked(sender, new BindingEventArgs(action));
			}
		}
		#endregion CommandInvoking event
		#endregion Public static events
	}
}
