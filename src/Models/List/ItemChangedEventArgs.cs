/*
 * Reports that the list item at one index was replaced, giving the outgoing and incoming items;
 * adapters use the old item to find its view entry and render the new one.
 */
using System;
using System.Collections.Generic;

namespace Ralvelia.AppScan.Binding.Models.List
{
    public class ItemChangedEventArgs : EventArgs
    {
        private object oldItem;
        private object newItem;
        private int index;

        public ItemChangedEventArgs(object oldItem, object newItem, int index)
        {
            this.oldItem = oldItem;
            this.newItem = newItem;
            this.index = index;
        }

        public object OldItem { get { return oldItem; } }
        public object NewItem { get { return newItem; } }
        public int Index { get { return index; } }
    }
}
