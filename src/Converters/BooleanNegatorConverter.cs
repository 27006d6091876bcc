/*
 * A value converter that shows the inverse of a Boolean subject value and stores the inverse of
 * whatever is written to it. For example, a subject value of true reads as false, and writing
 * false stores true in the subject.
 */
using System;

using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Converters
{
	/// <summary>
	/// <para>
	///		Extending <see cref="AbstractValueConverter"/> this model performs a Boolean
	///		negation between data from the subject model and from this model.
	/// </para>
	/// </summary>
	public class BooleanNegatorConverter : AbstractValueConverter 
	{
		#region Constructors & Finalizer
		/// <summary>
		/// <para>
		///		Creates a <see cref="BooleanNegatorConverter"/> with the given subject model
		///		holder.
		/// </para>
		/// </summary>
		/// <param name="subject">The subject model holder.</param>
		public BooleanNegatorConverter(IValueModel subject) : base(subject) {}
		#endregion 
		
		#region Methods Override
		/// <summary>
		/// Overriden
		/// </summary>
		protected override object ConvertFromSubject(Object subjectValue)
		{
			// The subject value must be a boxed Boolean. A null or any other type makes the
			// unboxing cast throw.
			return !((Boolean) subjectValue);
		}

		/// <summary>
		/// Overriden.
		/// </summary>
		protected override object ConvertToSubject(Object value)
		{
			// Writes use the same negation, so one read followed by one write returns the subject
			// to its original value.
			return !((Boolean) value);
		}
		#endregion
	}
}
