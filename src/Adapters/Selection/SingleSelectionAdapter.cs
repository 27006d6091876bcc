/*
 * Mirrors one selection between a control and a value model, translating through an adapter
 * context that maps view items to model items and back. Subclasses expose the control's selection
 * as SelectedViewItem and call OnControlSelectionChanged when the user changes it; model changes
 * flow back through that property's setter.
 */
using System;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters.Selection
{
    public abstract class SingleSelectionAdapter
    {
        private AdapterContext context;
        private IValueModel model;

        protected SingleSelectionAdapter(AdapterContext context, IValueModel model)
        {
            this.context = context;
            this.model = model;
            model.ValueChanged += new EventHandler(model_ValueChanged);
        }

        protected abstract Object SelectedViewItem { get; set; }

        protected void OnControlSelectionChanged()
        {
            Object modelValue = model.Value;
            Object viewValue = context.GetModelItem(SelectedViewItem);
            // Reference comparisons on both sides skip writes that would change nothing, so an
            // update started on one side does not bounce back from the other.
            if (!Object.ReferenceEquals(viewValue, modelValue))
                model.Value = viewValue;
        }

        private void model_ValueChanged(object sender, EventArgs e)
        {
            object oldViewSelection = SelectedViewItem;
            object newViewValue = context.GetViewItem(model.Value);

            if (!Object.ReferenceEquals(newViewValue, oldViewSelection))
                SelectedViewItem = newViewValue;
        }
    }
}
