/*
 * Converts between a subject model's value and its text. Values from the subject become their
 * ToString text. Text written back is turned into an object by the FromString that each derived
 * class supplies.
 */
using System;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Converters
{
	/// <summary>
	/// A simple String Converter that returns an empty string in case the original value is null.
	/// </summary>
	public abstract class StringConverter: AbstractValueConverter
	{
		/// <summary>
		/// Utility function that's available to inheriting classes
		/// </summary>
		/// <param name="s">converts this string to a converted object</param>
		/// <returns>the converted object</returns>
		protected abstract object FromString(string s);

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="subject">The subject model</param>
		protected StringConverter(IValueModel subject) : base(subject) { }

		/// <summary>
		/// Converts a value from the subject model into a StringConverter value
		/// </summary>
		/// <param name="subjectValue">The object originating from the subject model</param>
		/// <returns>A string representation of the original object</returns>
		protected override object ConvertFromSubject(object subjectValue)
		{
			// A null subject value shows as an empty string instead of failing on ToString.
			if (subjectValue == null) return string.Empty;
			return subjectValue.ToString();
		}

		/// <summary>
		/// Converts a string into an object that will be set to the subject model
		/// </summary>
		/// <param name="value">A string assumed to be originate from the StringConverter</param>
		/// <returns>The object that is casted from the string</returns>
		protected override object ConvertToSubject(object value)
		{
			// A value that is not a string makes this cast throw InvalidCastException; null passes
			// through to FromString as null.
			return FromString((string) value);
		}
	}
}
