/*
 * Exposes whether another value model currently equals a fixed value. Object.Equals is used, so
 * null matches null; e.g. with toValue 3, a subject holding a boxed 3 reads true.
 */
using System;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Converters
{
    public class IsEqualConverter : AbstractValueConverter
    {
        private object toValue;

        public IsEqualConverter(IValueModel subject, object toValue)
            : base(subject)
        {
            this.toValue = toValue;
        }

        protected override object ConvertFromSubject(object subjectValue)
        {
            return Object.Equals(subjectValue, toValue);
        }

        protected override object ConvertToSubject(object value)
        {
            throw new NotImplementedException();
        }
    }
}
