/*
 * Event data carrying an Action from the Models namespace; the shared Empty instance is the only
 * way to get one without passing an Action.
 */
using System;
using Action = Ralvelia.AppScan.Binding.Models.Action;

namespace Ralvelia.AppScan.Binding
{
	public class BindingEventArgs : EventArgs
	{
		public static BindingEventArgs Empty
		{
			get { return empty; }
		}
		
		private static BindingEventArgs empty = new BindingEventArgs();

		private Action action;

		public Action Action
		{
			get { return action; }
		}

		private BindingEventArgs() {}

		public BindingEventArgs(Action action)
		{
			this.action = action;
		}
	}
}
