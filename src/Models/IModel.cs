using System;
using System.ComponentModel;

namespace Ralvelia.AppScan.Binding.Models
{
	/// <summary>
	/// Change event delegate
	/// </summary>
	public delegate void PropertyChangedEventHandler(object sender, PropertyChangeEventArgs e);

	/// <summary>
	/// IObservable
	/// </summary>
	public interface IObservable
	{
		/// <summary>
		/// Connect to Property Change event
		/// </summary>
		event PropertyChangedEventHandler PropertyChanged;
	}

	/// <summary>
	/// IModel
	/// </summary>
	public interface IModel : IObservable, ICloneable
	{
		/// <summary>
		/// Copy all the non-observationable and non-temporary values from <code>other</code>
		/// Caution: this method assumes both models instances of the
		/// the same class. If this is not the case, then the copy mmight
		/// not work as expected
		/// </summary>
		/// <param name="other">the model to copy property value from</param>
		void CopyFrom(object other);
	}
}
