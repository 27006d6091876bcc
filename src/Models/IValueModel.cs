using System;

namespace Ralvelia.AppScan.Binding.Models
{
	/// <summary>
	/// Interface for SingleValueModel
	/// </summary>
	public interface IValueModel
	{
		/// <summary>
		/// Gets/Sets value
		/// </summary>
		object Value { get; set; }

		/// <summary>
		/// Connect to Value changed event
		/// </summary>
		event EventHandler ValueChanged;
	}
}
