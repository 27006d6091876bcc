/*
 * Keeps a list-style control's item collection in step with a list model. Each model item is
 * rendered to a display object, a string by default, and each model-view pair is recorded in an
 * adapter context. It subscribes to the model's public item events: single adds, removals and
 * replacements edit the control directly, and range events are handled for adds and removals.
 */
using System.Windows.Forms;
using System;
using System.Collections;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models.List;

namespace Ralvelia.AppScan.Binding.Adapters
{
    public abstract class ListControlAdapter
    {
        protected object control;
        protected IList model;
        protected ListControlItemRenderer render;

        private AdapterContext context;

        protected ListControlAdapter(object control, IListModel items)
            : this(control, items, new ListControlItemRenderer(DefaultRenderer))
        {
        }

        protected ListControlAdapter(object control, IListModel model, ListControlItemRenderer itemRenderer)
        {
            this.control = control;
            this.model = model;
            render = itemRenderer;
            context = new AdapterContext(control, model);
            // Called before subscribing and from the base constructor, so a subclass's
            // ControlItems must work before that subclass's constructor body runs.
            initControlData();
            model.ItemAdded += new EventHandler(model_ItemAdded);
            model.ItemRemoved += new EventHandler(model_ItemRemoved);
            model.ItemChanged += new EventHandler(model_ItemChanged);
            model.ItemsModified += new EventHandler(model_ItemsModified);
        }

        public AdapterContext Context
        {
            get
            {
                return context;
            }
        }

        protected abstract IList ControlItems
        {
            get;
        }

        private void initControlData()
        {
            ControlItems.Clear();
            foreach (object modelItem in model)
            {
                object item = render(modelItem);
                context.ConnectItems(modelItem, item);
                ControlItems.Add(item);
            }
        }

        /// <summary>
        /// Null becomes an empty string, so the control always receives a non-null entry.
        /// </summary>
        protected static string DefaultRenderer(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return value.ToString();
        }

        private void model_ItemAdded(object sender, EventArgs e)
        {
            ItemAddedEventArgs args = (ItemAddedEventArgs)e;
            object addedItem = args.Item;
            int index = args.Index;

            object item = render(addedItem);
            context.ConnectItems(addedItem, item);

            // An index at or past the count appends, e.g. index 4 on a 4-entry control adds at the
            // end; smaller indices insert and shift later entries down.
            if (index >= ControlItems.Count)
            {
                ControlItems.Add(item);
            }
            else
            {
                ControlItems.Insert(index, item);
            }
        }

        private void model_ItemRemoved(object sender, EventArgs e)
        {
            ItemRemovedEventArgs args = (ItemRemovedEventArgs)e;
            object removedItem = args.Item;
            // The view entry is found through the context, so removal does not depend on the event
            // index matching the control position.
            object removedViewItem = context.GetViewItem(removedItem);

            ControlItems.Remove(removedViewItem);
            context.DisconnectItems(removedItem, removedViewItem);
        }

        private void model_ItemChanged(object sender, EventArgs e)
        {
            Ralvelia.AppScan.Binding.Models.List.ItemChangedEventArgs args = (Ralvelia.AppScan.Binding.Models.List.ItemChangedEventArgs)e;
            object oldItem = args.OldItem;
            object newItem = args.NewItem;

            object oldViewItem = context.GetViewItem(oldItem);
            object newViewItem = render(newItem);
            // The old entry's position is taken before the swap, so the new entry replaces it in
            // place.
            int index = ControlItems.IndexOf(oldViewItem);

            // The old pair is disconnected before the new pair is connected, so the same object
            // or an equal one can take its own place.
            context.DisconnectItems(oldItem, oldViewItem);
            context.ConnectItems(newItem, newViewItem);
            ControlItems[index] = newViewItem;
        }

        private void model_ItemsModified(object sender, EventArgs e)
        {
            ListModelEventArgs args = (ListModelEventArgs)e;
            IList items = (IList)sender;

            switch (args.Type)
            {
                case ListModelEventArgs.ChangeType.BeforeRemoved:
                    // The range is inclusive and each item is read from the sender at its index,
                    // so the list must still hold those items; Changed range events are ignored.
                    for (int i = args.FirstIndex; i <= args.LastIndex; i++)
                    {
                        ItemRemovedEventArgs itemArgs = new ItemRemovedEventArgs(items[i], i);
                        model_ItemRemoved(sender, itemArgs);
                    }
                    break;

                case ListModelEventArgs.ChangeType.Added:
                    // Each index of an AddRange is replayed as a single add.
                    for (int i = args.FirstIndex; i <= args.LastIndex; i++)
                    {
                        model_ItemAdded(sender, new ItemAddedEventArgs(items[i], i));
                    }
                    break;
            }
        }
    }
}
