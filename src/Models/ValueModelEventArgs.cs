/*
 * Carries a value model's new and old values; note the constructor takes the new value first.
 */
using System;

namespace Ralvelia.AppScan.Binding.Models
{
	public class ValueModelEventArgs : EventArgs
	{
		private object oldValue;
		private object newValue;

		public ValueModelEventArgs(object newValue, object oldValue)
		{
			this.newValue = newValue;
			this.oldValue = oldValue;
		}
		
		public object NewValue
		{
			get { return newValue; }
		}

		public object OldValue
		{
			get { return oldValue; }
		}
	}
}
