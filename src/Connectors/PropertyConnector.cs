/*
 * Keeps two named properties on two objects equal in both directions, using reflection. The
 * constructor first copies the first object's value into the second. It then listens for
 * "<property>Changed" events on each object, where such events exist. Each update reads both sides
 * and writes only when they differ, which stops an update on one side from echoing back forever.
 * If an object exposes InvokeRequired and BeginInvoke, as WinForms controls do, an update aimed at
 * it is re-posted to its own thread.
 */
using System;
using System.Reflection;

namespace Ralvelia.AppScan.Binding.Connectors
{
	/// <summary>
	/// Connects two object's properties by setting the value of one in the other object when
	/// that property changes.
	/// </summary>
	public class PropertyConnector
	{
		#region Private Members
        /// <summary>
        /// The object that contains the connected properties.
        /// </summary>
        private object obj1;
		/// <summary>
		/// The other object that contains the connected properties.
		/// </summary>
		private object obj2;
        /// <summary>
        /// The reflection property info for the first object.
        /// </summary>
        private PropertyInfo property1;
        /// <summary>
        /// The reflection property info for the second object.
        /// </summary>
        private PropertyInfo property2;
        /// <summary>
        /// The reflection property info for InvokeRequired property for object 1.
        /// </summary>
        private PropertyInfo invokeRequired1;
        /// <summary>
        /// The reflection property info for InvokeRequired property for object 2.
        /// </summary>
        private PropertyInfo invokeRequired2;
        /// <summary>
        /// The reflection method info for BeginInvoke method for object 1.
        /// </summary>
        private MethodInfo beginInvoke1;
        /// <summary>
        /// The reflection method info for BeginInvoke method for object 2.
        /// </summary>
        private MethodInfo beginInvoke2;
        #endregion
		
        #region Constructors & Finalizer
        /// <summary>
		/// <para>
		///		Creates a new <see cref="PropertyConnector"/> instance connecting two objects'
		///		properties by name.
		/// </para>
		/// </summary>
		/// <param name="obj1">The first object to connect.</param>
		/// <param name="prop1">The name of the first object's property.</param>
		/// <param name="obj2">The second object to connect.</param>
		/// <param name="prop2">The name of the second object's property.</param>
        public PropertyConnector(object obj1, string prop1, object obj2, string prop2)
        {
	        this.obj1 = obj1;
		    this.obj2 = obj2;
		    Type type1 = obj1.GetType();
		    Type type2 = obj2.GetType();
		    
		    // GetProperty resolves the name on the runtime type, and an ambiguous or missing name
		    // ends construction with an exception.
		    property1 = type1.GetProperty(prop1);
            if (property1 == null)
            {
                throw new MissingMemberException(type1.Name, prop1);
            }
            property2 = type2.GetProperty(prop2);
            if (property2 == null)
            {
                throw new MissingMemberException(type2.Name, prop2);
            }
            
            // These lookups may return null for objects that are not controls. The handlers only
            // marshal when InvokeRequired was found.
            invokeRequired1 = type1.GetProperty("InvokeRequired");
            invokeRequired2 = type2.GetProperty("InvokeRequired");
            // The exact overload BeginInvoke(Delegate-compatible EventHandler, object[]) is looked
            // up, matching how the handlers pass their own delegate and arguments.
            beginInvoke1 = type1.GetMethod("BeginInvoke", new Type [] {typeof(EventHandler), typeof(object[])});
            beginInvoke2 = type2.GetMethod("BeginInvoke", new Type [] {typeof(EventHandler), typeof(object[])});
            
            // The initial sync always goes from the first object to the second.
            UpdateProperty2();

            // Only events named after the property with a "Changed" suffix are used. A side
            // without one is never watched, so changes made on that side are not copied.
            EventInfo ev1 = type1.GetEvent(prop1 + "Changed");
            EventInfo ev2 = type2.GetEvent(prop2 + "Changed");

            if (ev1 != null)
            {
                // AddEventHandler requires the event's delegate type to be EventHandler, or it
                // throws.
                ev1.AddEventHandler(obj1, new EventHandler(obj1_prop1Changed));
            }
            if (ev2 != null)
            {
                ev2.AddEventHandler(obj2, new EventHandler(obj2_prop2Changed));
            }
        }
		#endregion 

		#region Event Handling
		/// <summary>
		/// Handles changes to the first object's property.
		/// </summary>
		private void obj1_prop1Changed(Object sender, EventArgs e)
		{
            // When the second object belongs to another thread, this handler is posted to that
            // object with the same sender and args and then returns. It runs again on the right
            // thread, where InvokeRequired is false.
            if (invokeRequired2 != null && (bool) invokeRequired2.GetValue(obj2, null))
            {
                EventHandler rep = new EventHandler(obj1_prop1Changed);
                beginInvoke2.Invoke(obj2, new object [] {rep, new object [] {sender, e}});
                return;
            }
			UpdateProperty2();
		}

		/// <summary>
		/// Handles changes to the second object's property.
		/// </summary>
		private void obj2_prop2Changed(Object sender, EventArgs e)
		{
            // This mirrors obj1_prop1Changed and marshals onto the first object's thread before
            // updating it.
            if (invokeRequired1 != null && (bool) invokeRequired1.GetValue(obj1, null))
            {
                EventHandler rep = new EventHandler(obj2_prop2Changed);
                beginInvoke1.Invoke(obj1, new object [] {rep, new object [] {sender, e}});
                return;
            }
			UpdateProperty1();
		}
		#endregion

		#region Private Methods
        /// <summary>
        /// Updates the value of the first object's property.
        /// </summary>
		private void UpdateProperty1() 
		{
			Object value1 = property1.GetValue(obj1, null);
            Object value2 = property2.GetValue(obj2, null);
			// Object.Equals compares the values, so boxed equal values such as two true values do
			// not cause a write. This is what stops the echo when the write raises the other
			// side's Changed event.
			if (Object.Equals(value1, value2)) 
			{
				return;
			}

			property1.SetValue(obj1, value2, null);
		}

		/// <summary>
		/// Updates the value of the second object's property.
		/// </summary>
		private void UpdateProperty2() 
		{
			Object value2 = property2.GetValue(obj2, null);
            Object value1 = property1.GetValue(obj1, null);
			if (Object.Equals(value2, value1)) 
			{
				return;
			}
            
			// The value is written as read. Its type must be assignable to the second property, or
			// SetValue throws.
			property2.SetValue(obj2, value1, null);
		}
		#endregion
	}
}
