/*
 * Carries a named property's old and new values for a change notification; the name and both
 * values are stored exactly as given, with no checks, and exposed read-only.
 */
using System;

namespace Ralvelia.AppScan.Binding.Models
{
    public class PropertyChangeEventArgs : EventArgs
    {
        private string propertyName;
        private Object oldValue;
        private Object newValue;

        public PropertyChangeEventArgs(string propertyName, Object oldValue, Object newValue)
        {
            this.propertyName = propertyName;
            this.oldValue = oldValue;
            this.newValue = newValue;
        }
        
        public string PropertyName	{ get { return propertyName; } }
        public Object OldValue		{ get { return oldValue; } }
        public Object NewValue		{ get { return newValue; } }
    }
}
