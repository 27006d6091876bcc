/*
 * Base for models that report property changes. Subscribers are held in one private delegate, and
 * FirePropertyChange sends them the property name with its old and new value. Derived classes must
 * supply copying through Clone and CopyFrom.
 */
using System;

namespace Ralvelia.AppScan.Binding.Models
{
	/// <summary>
	/// Summary description for AbstractModel.
	/// </summary>
	public abstract class AbstractModel: IModel
	{
		private PropertyChangedEventHandler propertyChange;

		/// <summary>
		/// Adds a PropertyChanged event
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			// The explicit accessors store handlers in the private field so that
			// FirePropertyChange can invoke it directly.
			add
			{
				propertyChange += value;
			}
			remove
			{
				propertyChange -= value;
			}
		}

		/// <summary>
		/// Fires a property change event
		/// </summary>
		/// <param name="propertyName">The name of the property changed</param>
		/// <param name="oldValue">The old value</param>
		/// <param name="newValue">The new value</param>
		protected void FirePropertyChange(string propertyName, object oldValue, object newValue)
		{
			// With no subscribers, the call returns without building event arguments.
			if (propertyChange == null) return;
			propertyChange(this, new PropertyChangeEventArgs(propertyName, oldValue, newValue));
		}

		#region ICloneable Members

		/// <summary>
		/// Returns a copy of the current object
		/// </summary>
		/// <returns>a copy of the current object</returns>
		public abstract object Clone();

		/// <summary>
		/// Copy the contents of the supplied object into the current object
		/// </summary>
		/// <param name="otherObject">an object to copy</param>
		public abstract void CopyFrom(object otherObject);

		#endregion

	}
}
