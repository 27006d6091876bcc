/*
 * Shows a subject value as text but ignores edits: writes to Value are dropped, and FromString
 * yields null.
 */
namespace Ralvelia.AppScan.Binding.Converters
{
	using Ralvelia.AppScan.Binding.Models;

	/// <summary>
	/// Summary description for ReadonlyStringConverter.
	/// </summary>
	public class ReadonlyStringConverter : StringConverter
	{
		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="subject"></param>
		public ReadonlyStringConverter(IValueModel subject) : base(subject) { }

		/// <summary>
		/// Gets the converted value; setting it has no effect
		/// </summary>
		public override object Value
		{
			get { return base.Value; }
			// The empty setter means a written value never reaches ConvertToSubject or the subject
			// model.
			set { }
		}

		/// <summary>
		/// Generate an object from a string representation
		/// </summary>
		/// <param name="str">The string to generate the object from</param>
		/// <returns></returns>
		protected override object FromString(string str)
		{
			// Every string, including null, maps to null.
			return null;
		}
	}
}
