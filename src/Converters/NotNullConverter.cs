/*
 * Exposes a read-only boolean view of another value model: true while the subject holds any
 * non-null value and false for null, re-raised each time the subject raises its change event.
 */
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Converters
{
    public class NotNullConverter : AbstractValueConverter
    {
        public NotNullConverter(IValueModel subject) : base(subject) { }

        public override object Value
        {
            get
            {
                return base.Value;
            }
            // Writes are ignored, so ConvertToSubject is never reached through this property.
            set
            {
                // read-only
            }
        }

        protected override object ConvertFromSubject(object subjectValue)
        {
            return !(subjectValue == null);
        }

        protected override object ConvertToSubject(object value)
        {
            // cannot convert back to subject because no distinction between null and non-null
            return null;
        }
    }
}
