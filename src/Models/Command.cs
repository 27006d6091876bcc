/*
 * Pairs an action with an enabled flag held in a value model, so controls can bind to
 * EnabledValueModel and follow Enabled changes. Invoke raises the global invoking notification,
 * runs the action, then raises the invoked notification.
 */
using System;

namespace Ralvelia.AppScan.Binding.Models
{
    public class Command : ICommand
    {
        private IValueModel enabled;
        private Action action;
        
        public Command(Action action)
        {
            this.action = action;
            // The command starts enabled. Because the Enabled getter casts to bool, the model must
            // only ever hold booleans.
            enabled = new ValueHolder(true);
        }

        public Command(Action action, bool enabled) : this(action)
        {
            this.enabled.Value = enabled;
        }

        public bool Enabled { get { return (bool)enabled.Value; } set { enabled.Value = value; } }
        public IValueModel EnabledValueModel { get { return enabled; } }
        public Action Action { get { return action; } set { action = value; } }

        public void Invoke()
        {
            BindingEvents.FireCommandInvoking(this, action);
            Action(this);
            BindingEvents.FireCommandInvoked(this, action);
        }
    }
}
