/*
 * Fills a ListView from a list model and keeps it in step. Each model item is rendered to a
 * ListViewItem, and the pair is registered in an adapter context so later events can find the view
 * item for a model item. Single add, remove and replace events edit the control item by item,
 * while range events are routed by change type to a bulk add or a range removal. Subclasses choose
 * the item collection and how a batch is appended.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models.List;

namespace Ralvelia.AppScan.Binding.Adapters
{
    public abstract class AbstractListViewAdapter
    {
        protected ListView listView;
        /// <summary>
        /// Typed as ArrayListModel because the constructor subscribes to that type's internal
        /// events; any other IListModel fails the cast in the constructor.
        /// </summary>
        private ArrayListModel modelItems;
        private ListViewItemRenderer render;
        private AdapterContext context;

		public AbstractListViewAdapter(ListView listView, IListModel model)
			: this(listView, model, new ListViewItemRenderer(defaultRenderer))
		{
		}

        public AbstractListViewAdapter(ListView listView, IListModel model, ListViewItemRenderer renderer)
        {
            this.listView = listView;
            this.modelItems = (ArrayListModel)model;
            this.render = renderer;
            // Created before InitControlData, which records every initial model-view pair in it.
            context = new AdapterContext(listView, model);
            // Runs before the event subscriptions so the control is rebuilt from the current items
            // first. ControlItems is abstract and is called here during base construction, so
            // overrides must not rely on subclass fields that are assigned later.
            InitControlData();
            modelItems.InternalItemAdded += new EventHandler(model_ItemAdded);
            modelItems.InternalItemRemoved += new EventHandler(model_ItemRemoved);
            modelItems.InternalItemChanged += new EventHandler(model_ItemChanged);
            modelItems.InternalItemsModified += new EventHandler(model_ItemsModified);
            listView.AfterLabelEdit += new LabelEditEventHandler(listView_AfterLabelEdit);
        }

        public AdapterContext Context { get { return context; } }

        protected abstract void AddItems(ListViewItem[] viewItems);

        protected abstract IList ControlItems { get; }

        private void InitControlData()
        {
            // Clearing first drops anything already in the control, so it ends holding exactly the
            // model's items in model order.
            ControlItems.Clear();
            foreach (Object modelItem in modelItems)
            {
                object item = render(modelItem);
                context.ConnectItems(modelItem, item);
                this.ControlItems.Add(item);
            }
        }
        
        private void listView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            throw new NotImplementedException("currently, editing is not supported");
        }

        /// <summary>
        /// A null item renders as an empty label instead of throwing.
        /// </summary>
        private static ListViewItem defaultRenderer(Object value)
        {
            return new ListViewItem(value == null ? string.Empty : value.ToString());
        }

        private void model_ItemAdded(object sender, EventArgs e)
        {
            ItemAddedEventArgs args = (ItemAddedEventArgs)e;
            Object addedItem = args.Item;
            int index = args.Index;

            ListViewItem item = render(addedItem);
            context.ConnectItems(addedItem, item);

            // An index at or past the end appends, e.g. index 5 on a 3-row control becomes row 3;
            // otherwise the insert shifts later rows down.
            if (index >= ControlItems.Count)
                ControlItems.Add(item);
            else
                ControlItems.Insert(index, item);
        }

        private void model_ItemRemoved(object sender, EventArgs e)
        {
            ItemRemovedEventArgs args = (ItemRemovedEventArgs)e;
            Object removedItem = args.Item;
            object removedViewItem = context.GetViewItem(removedItem);

            // The view item comes from the context lookup, not the event index, so removal does
            // not depend on the control position matching the model index.
            ControlItems.Remove(removedViewItem);
            context.DisconnectItems(removedItem, removedViewItem);
        }

        private void model_ItemChanged(object sender, EventArgs e)
        {
            Ralvelia.AppScan.Binding.Models.List.ItemChangedEventArgs args = (Ralvelia.AppScan.Binding.Models.List.ItemChangedEventArgs)e;
            Object oldItem = args.OldItem;
            Object newItem = args.NewItem;

            object oldViewItem = context.GetViewItem(oldItem);
            object newViewItem = render(newItem);
            // The row position is found from the old view item before the swap, so the replacement
            // lands in the same row.
            int index = ControlItems.IndexOf(oldViewItem);

            // When the model reports the same object, the control is left as it is and the freshly
            // rendered item is dropped. For a different object, the old pair is removed from the
            // context before the new pair is wired in, so an equal object can take its place.
            if (!object.ReferenceEquals(oldItem, newItem))
            {
                context.DisconnectItems(oldItem, oldViewItem);
                context.ConnectItems(newItem, newViewItem);
                ControlItems[index] = newViewItem;
            }
        }

        private void model_ItemsAdded(object sender, EventArgs e)
        {
            ListModelEventArgs args = (ListModelEventArgs)e;
            IList items = (IList)sender;
            int firstIndex = args.FirstIndex;
            int lastIndex = args.LastIndex;

            // An inverted range means nothing was added.
            if (lastIndex < firstIndex)
                return;

            // The range is inclusive: firstIndex 2 and lastIndex 4 give count 3, which renders
            // items[2], items[3] and items[4].
            int count = lastIndex - firstIndex + 1;
            ListViewItem[] viewItems = new ListViewItem[count];

            for (int i = 0; i < count; i++)
            {
                object item = items[firstIndex + i];
                ListViewItem viewItem = render(item);
                context.ConnectItems(item, viewItem);
                viewItems[i] = viewItem;
            }

            // All rendered items are added in one call; ListViewAdapter appends them at the end of
            // the control whatever firstIndex was.
            AddItems(viewItems);
        }

        private void model_ItemsRemoved(object sender, EventArgs e)
        {
            ListModelEventArgs args = (ListModelEventArgs)e;
            IList items = (IList)sender;

            // When the range covers as many items as the control holds, e.g. 0..9 with 10 rows,
            // the control and the context are cleared at once instead of item by item.
            if (args.LastIndex - args.FirstIndex + 1 == this.ControlItems.Count)
            {
                ControlItems.Clear();
                context.Clear();
            }
            else
            {
                // Each item is read from the sender at its index, so the list must still hold it,
                // which the BeforeRemoved kind provides. Removal goes through the context lookup,
                // so rows leaving the control do not shift later lookups.
                for (int i = args.FirstIndex; i <= args.LastIndex; i++)
                {
                    ItemRemovedEventArgs itemArgs = new ItemRemovedEventArgs(items[i], i);
                    model_ItemRemoved(sender, itemArgs);
                }
            }
        }

        private void model_ItemsModified(object sender, EventArgs e)
        {
            ListModelEventArgs args = (ListModelEventArgs)e;
            // Changed range events match no case and leave the control untouched.
            switch (args.Type)
            {
                case ListModelEventArgs.ChangeType.BeforeRemoved:
                    model_ItemsRemoved(sender, e);
                    break;

                case ListModelEventArgs.ChangeType.Added:
                    model_ItemsAdded(sender, e);
                    break;
            }
        }
    }

    public class ListViewAdapter : AbstractListViewAdapter 
    {
        public ListViewAdapter(ListView listView, IListModel model) 
            : base(listView, model) { }

        public ListViewAdapter(ListView listView, IListModel model, ListViewItemRenderer renderer) 
            : base(listView, model, renderer) { }
        
        /// <summary>
        /// Returns the ListView's own item collection, which is what the base class clears, fills
        /// and edits.
        /// </summary>
        protected override IList ControlItems { get { return listView.Items; } }

        protected override void AddItems(ListViewItem[] viewItems)
        {
            listView.Items.AddRange(viewItems);
        }
    }
}
