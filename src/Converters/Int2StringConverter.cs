/*
 * Parses text into an int with the current culture's number format; input such as "abc", or a
 * number beyond Int32 range, throws.
 */
using System;
using System.Globalization;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Converters
{
	public class Int2StringConverter : StringConverter
	{
		public Int2StringConverter(IValueModel subject) : base(subject) {}

		protected override object FromString(string s)
		{
			return Int32.Parse(s, NumberFormatInfo.CurrentInfo);
		}
	}
}
