/*
 * Describes a change to a run of list items by kind and an inclusive index range; adapters switch
 * on the kind to decide whether to add control items, remove them, or do nothing.
 */
using System;
using System.Collections.Generic;

namespace Ralvelia.AppScan.Binding.Models.List
{
    public class ListModelEventArgs : EventArgs
    {
        public enum ChangeType
        {
            Added = 0,
            /// <summary>
            /// Adapters read items at the reported indices from the sender for this kind, so the
            /// items must still be in the list when it is raised.
            /// </summary>
            BeforeRemoved = 1,
            Changed = 2
        }

        private ChangeType type;
        private int firstIndex;
        /// <summary>
        /// Inclusive: a single item has lastIndex equal to firstIndex, and adapters compute the
        /// count as last - first + 1.
        /// </summary>
        private int lastIndex;

        /// <summary>
        /// Constructs a new ListModelEventArgs 
        /// </summary>
        /// <param name="type">Change type of this event.</param>
        /// <param name="firstIndex">Index of the first added/removed/changed item.</param>
        /// <param name="lastIndex">Index of the last added/removed/changed item.</param>
        public ListModelEventArgs(ChangeType type, int firstIndex, int lastIndex)
        {
            this.type = type;
            this.firstIndex = firstIndex;
            this.lastIndex = lastIndex;
        }

        public ChangeType Type { get { return type; } }
        public int FirstIndex { get { return firstIndex; } }
        public int LastIndex { get { return lastIndex; } }
    }
}
