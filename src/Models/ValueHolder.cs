/*
 * Stores one object value and raises ValueChanged with the new and old values whenever the setter
 * receives a value not equal to the current one.
 */
using System;

namespace Ralvelia.AppScan.Binding.Models
{
    /// <summary>
    /// Implements a value holder model base. Holds a single value.
    /// </summary>
    public class ValueHolder : IValueModel
    {
        private object value;
        
        public event EventHandler ValueChanged;

        /// <summary>
        /// Constructs a new ValueHolder
        /// </summary>
        public ValueHolder() : this(null)
        {
        }

        /// <summary>
        /// Constructs a new ValueHolder with the specified initial value.
        /// </summary>
        /// <param name="value">Initial value.</param>
        public ValueHolder(object value)
        {
            this.value = value;
        }

        /// <summary>
        /// Gets or sets the current value.
        /// </summary>
        public object Value 
        { 
            get { return value; } 
            set
            {
                // Object.Equals treats null and null as equal, and equal boxed values such as two
                // boxed 5s as equal, so these writes raise no event and two-way bindings don't
                // echo updates back and forth.
                if (object.Equals(this.value, value))
                    return;
                object oldValue = this.value;

                // The field is updated before the event, so handlers that read Value see the new
                // value.
                this.value = value;

                if (ValueChanged != null)
                    ValueChanged(this, new ValueModelEventArgs(this.value, oldValue));
            }
        }
    }
}
