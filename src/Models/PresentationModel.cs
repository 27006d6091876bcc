/*
 * Base for presentation models that hold a domain model in a value holder and hand out value
 * models for its properties by name. Each property name gets one PropertyAdapter over the shared
 * holder, created on first request and cached afterwards. Because the adapters watch the holder,
 * replacing the held model re-targets every adapter already handed out.
 */
using System;
using System.Collections;

namespace Ralvelia.AppScan.Binding.Models
{
	/// <summary>
	/// <para>
	///		Base class for presentation models, providing convenience methods to
	///		get sub-models given a specific property name.
	/// </para>
	/// </summary>
	public class PresentationModel 
	{
		#region Private Members
        /// <summary>
        /// The model holder.
        /// </summary>
        private IValueModel modelHolder;
        /// <summary>
        /// Cache of the generated models.
        /// </summary>
        private IDictionary cache;
		#endregion

		#region Constructors & Finalizer
		/// <summary>
		/// <para>
		///		Creates a new presentation model wrapping the given <see cref="IModel"/> model.
		/// </para>
		/// </summary>
		/// <param name="model">The model to wrap, having state and behaviour.</param>
		public PresentationModel(IModel model) 
			: this(new ValueHolder(model)) {}

		/// <summary>
		/// <para>
		///		Creates a new presentation model wrapping the given <see cref="IValueModel"/> model.
		/// </para>
		/// </summary>
		/// <param name="modelHolder">The model to wrap, holding a model having state and behaviour.</param>
		public PresentationModel(IValueModel modelHolder) 
		{
			// The cache is keyed by property name and holds PropertyAdapter instances.
			cache = new Hashtable();
			this.modelHolder = modelHolder;
		}
		#endregion

		#region Get Sub-Models
		/// <summary>
		/// <para>
		///		Gets a wrapped property of this model's <see cref="IModel"/> having state and
		///		behaviour.
		/// </para>
		/// </summary>
		/// <param name="propertyName">The name of the property to wrap.</param>
		/// <returns>A <see cref="IValueModel"/> wrapper for the property.</returns>
		public IValueModel GetValueModel(String propertyName) 
		{
			if (!cache.Contains(propertyName)) 
			{
				// If the property does not exist, the PropertyAdapter constructor throws before
				// Add runs and before it listens to the holder, so no entry is cached, a later
				// model swap is not disturbed and a later call tries the lookup again.
				cache.Add(propertyName, new PropertyAdapter(modelHolder, propertyName));
			}
			
			// Repeated calls with the same name return the same adapter instance, so all bindings
			// share one subscription to the model.
			return (IValueModel) cache[propertyName];
		}

		public IValueModel ModelHolder 
		{
			get 
			{
				return modelHolder;
			}
		}
		#endregion
	}
}
