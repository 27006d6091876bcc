/*
 * Presents another value model through a two-way conversion. Reads convert the subject's value,
 * writes convert back and store the result into the subject, and subject changes are re-raised
 * with both values converted. Subclasses supply the two conversion methods.
 */
using System;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Converters
{
    /// <summary>
    /// Bases value coverter for two way converting of values between the subject and value parties.
    /// </summary>
    public abstract class AbstractValueConverter : IValueModel
    {
        private IValueModel subjectModel;

        public event EventHandler ValueChanged;
          
        protected AbstractValueConverter(IValueModel subject)
        {
            subjectModel = subject;
            // Subscribing here means the converter stays attached to the subject for as long as
            // the subject holds the handler.
            subjectModel.ValueChanged += new EventHandler(subjectModel_ValueChanged);
        }

        /// <summary>
        /// Gets the current value.
        /// </summary>
        public virtual object Value
        {
            get { return ConvertFromSubject(subjectModel.Value); }
            set 
            {
                // A FormatException from a conversion or from the subject's setter ends the write
                // with no event raised from this setter.
                try
                {
                    // The old value is converted before the write so the event can report it; the
                    // event carries the caller's value as given, not a value read back from the
                    // subject.
                    object oldValue = ConvertFromSubject(subjectModel.Value);
                    subjectModel.Value = ConvertToSubject(value);

                    if (ValueChanged != null)
                        ValueChanged(this, new ValueModelEventArgs(value, oldValue));
                }
                catch (FormatException)
                {
                }
            }
        }

        private void subjectModel_ValueChanged(object sender, EventArgs e)
        {
            // The cast requires the subject to raise its change event with ValueModelEventArgs, as
            // ValueHolder does.
            ValueModelEventArgs args = (ValueModelEventArgs)e;

            if (ValueChanged != null)
                ValueChanged(this, new ValueModelEventArgs(ConvertFromSubject(args.NewValue), ConvertFromSubject(args.OldValue)));
        }

        /// <summary>
        /// Convert value from subject representation.
        /// </summary>
        protected abstract object ConvertFromSubject(object subjectValue);
        
        /// <summary>
        /// Convert value to subject representation.
        /// </summary>
        protected abstract object ConvertToSubject(object value);
    }
}
