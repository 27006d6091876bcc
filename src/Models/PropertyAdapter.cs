/*
 * Exposes one named property of an observable model object as a value model that can be read,
 * written and watched. The model is reached through a value holder. When the holder's value is
 * replaced, the adapter moves its property lookup and its change subscription to the new model.
 * Init resolves the property by reflection and subscribes to the model's PropertyChanged. Writes
 * go through reflection and then raise ValueChanged with the old and new values. Change notices
 * from the model are passed on only when they name the wrapped property.
 */
using System;
using System.Reflection;

namespace Ralvelia.AppScan.Binding.Models
{
	/// <summary>
	/// Wraps a property of an <see cref="IObservable"/> model object as an <see cref="IValueModel"/> model.
	/// </summary>
	public class PropertyAdapter : IValueModel
	{
		#region Private Members
		/// <summary>
		/// The value model holding the model object whose property is wrapped.
		/// </summary>
		private IValueModel modelHolder;
		/// <summary>
		/// Event handler attached to the model holder <see cref="IObservable.PropertyChanged"/> event.
		/// </summary>
		private PropertyChangedEventHandler changeEventHandler;
		/// <summary>
		/// Property info structure used to access the model property.
		/// </summary>
		private PropertyInfo propInfo;
		/// <summary>
		/// The property name as a string. Maintained such that if the represented model is replaced, access to
		/// the appropriate property is retained.
		/// </summary>
		private String property;
		#endregion

		#region Event (On Change) pattern
		/// <summary>
		/// Fired when the model's value changes.
		/// </summary>
		public event EventHandler ValueChanged;
		#endregion

		#region Constructors & Finalizer
		/// <summary>
		/// <para>
		///		Creates an <see cref="IValueModel"/> wrapper for the given property of the given model.
		/// </para>
		/// </summary>
		/// <param name="model">The model whose property should be wrapped.</param>
		/// <param name="property">The property to wrap.</param>
		/// <exception cref="MissingMemberException"></exception>
		public PropertyAdapter(IObservable model, String property) 
			: this(new ValueHolder(model), property) {}

		/// <summary>
		/// <para>
		///		Creates an <see cref="IValueModel"/> wrapper for the given property of the given <see cref="IValueModel"/> model.
		/// </para>
		/// </summary>
		/// <param name="modelHolder">The value model that contains the model whose property we want to access.</param>
		/// <param name="property">The property to wrap.</param>
		public PropertyAdapter(IValueModel modelHolder, String property)
		{
			// Only the name is kept, not the PropertyInfo alone, so that Init can resolve the
			// property again on whatever model the holder later contains.
			this.property = property;
			this.modelHolder = modelHolder;
			
			// The handler is stored in a field so that Init and model_ValueChanged attach and
			// detach the same delegate.
			changeEventHandler = new PropertyChangedEventHandler(model_PropertyChanged);
			
			Init();
			// Listening to the holder lets a replaced model object re-target this adapter through
			// model_ValueChanged. It starts after Init, so a failed lookup leaves the holder alone.
			this.modelHolder.ValueChanged += new EventHandler(model_ValueChanged);
		}
		
		private void Init() 
		{
			// The holder's current value must be an IObservable, or this cast throws.
			IObservable model = (IObservable) modelHolder.Value;
			Type type = model.GetType();
			// The lookup uses the runtime type of the model, so a property declared on a subclass
			// is also found.
			propInfo = type.GetProperty(property);
			if (propInfo == null)
			{
				// The exception is thrown before the subscription below, and the constructor
				// subscribes to the holder only after Init, so a failed lookup leaves no handler
				// attached to the model or its holder.
				throw new MissingMemberException(type.Name, property);
			}
			model.PropertyChanged += changeEventHandler;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Get or set the wrapped property on the wrapped model.
		/// </summary>
		/// <value>The wrapped property on the wrapped model.</value>
		public object Value
		{
			get
			{
				return propInfo.GetValue(modelHolder.Value, null);
			}
			set
			{
				// The previous value is read before writing so that ValueChanged can report both
				// values, for example old 3 and new 5.
				Object oldValue = Value;
				propInfo.SetValue(modelHolder.Value, value, null);
				FireEvent(oldValue, value);
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Fires the model <see cref="ValueChanged"/> event with the given values.
		/// </summary>
		/// <param name="oldValue">The value before the modification.</param>
		/// <param name="newValue">The value after the modification.</param>
		private void FireEvent(Object oldValue, Object newValue)
		{
			if (ValueChanged != null) 
			{
				ValueChanged(this, new ValueModelEventArgs(newValue, oldValue));
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Handles changes to the wrapped model.
		/// </summary>
		/// <param name="sender">The model object that sent the notifier.</param>
		/// <param name="args">The arguments containing old and new values.</param>
		private void model_PropertyChanged(Object sender, PropertyChangeEventArgs args) 
		{
			// The model raises one event for every property, so notices for other names are
			// dropped here.
			if (args.PropertyName != propInfo.Name)
			{
				// different property
				return;
			}
			FireEvent(args.OldValue, args.NewValue);
		}

		/// <summary>
		/// Handles changes to the <see cref="IValueModel"/> holding the wrapped model
		/// object.
		/// </summary>
		/// <param name="sender">The <see cref="IValueModel"/> that holds the wrapped model object.</param>
		/// <param name="e">The arguments containing old and new values.</param>
		private void model_ValueChanged(Object sender, EventArgs e) 
		{
			// This cast requires the holder to raise ValueChanged with ValueModelEventArgs.
			ValueModelEventArgs ve = (ValueModelEventArgs) e;

			IObservable oldModel = (IObservable) (ve.OldValue);
			// Detaching from the old model before Init attaches to the new one means only the
			// current model can raise ValueChanged through this adapter. A null on either side is
			// an empty holder, with nothing to detach from or attach to.
			if (oldModel != null)
				oldModel.PropertyChanged -= changeEventHandler;

			if (ve.NewValue != null)
				Init();
		}
		#endregion
	}
}
