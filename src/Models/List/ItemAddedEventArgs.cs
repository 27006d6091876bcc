/*
 * Reports one item added to a list model and the index it took; adapters render the item and
 * insert its view item at that index, or append it when the index is at or past the control's item
 * count.
 */
using System;
using System.Collections.Generic;

namespace Ralvelia.AppScan.Binding.Models.List
{
    public class ItemAddedEventArgs : EventArgs
    {
        private object item;
        private int index;

        /// <summary>
        /// Constructs a new ItemAddedEventArgs.
        /// </summary>
        /// <param name="item">Added item.</param>
        /// <param name="index">Index of added item.</param>
        public ItemAddedEventArgs(object item, int index)
        {
            this.item = item;
            this.index = index;
        }

        /// <summary>
        /// Gets the added item.
        /// </summary>
        public object Item	{ get { return item; } }

        /// <summary>
        /// Gets the added index.
        /// </summary>
        public int Index { get { return index; } }
    }
}
