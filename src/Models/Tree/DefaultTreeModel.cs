/*
 * Holds a tree whose root node is created and linked back to this model at construction, and
 * relays node added, removed and changed notifications to subscribers through the public Fire
 * methods. A removal also checks whether the root has lost its last child and, if so, raises a
 * cleared notification after the removal event.
 */
using System;

namespace Ralvelia.AppScan.Binding.Models.Tree
{
    /// <summary>
    /// Implementation of ITreeModel that serves as a base for other tree implementations.
    /// </summary>
    public class DefaultTreeModel : ITreeModel
    {
        #region structure

        public event EventHandler NodeAdded;
        public event EventHandler NodeRemoved;
        public event EventHandler NodeChanged;
        public event EventHandler TreeCleared;
        private ITreeModelNode root;

        /// <summary>
        /// Constructs a new DefaultTreeModel.
        /// </summary>
        public DefaultTreeModel()
        {
            root = new DefaultTreeModelNode();
            // The root gets its owning model before the constructor returns, so it is linked from
            // the start.
            root.TreeModel = this;
        }

        #endregion

        #region ITreeModel impl

        /// <summary>
        /// Gets the root node.
        /// </summary>
        public ITreeModelNode RootNode
        {
            get
            {
                return root;
            }
        }

        public void FireNodeAdded(NodeAddedEventArgs args)
        {
            if (NodeAdded != null)
                NodeAdded(this, args);
        }

        public void FireNodeRemoved(NodeRemovedEventArgs args)
        {
            if (NodeRemoved != null)
                NodeRemoved(this, args);
            // Runs after NodeRemoved so handlers see the removal first; it fires whenever the root
            // has zero children afterwards, e.g. after removing the only child of the root.
            if (RootNode.Children.Count == 0 && TreeCleared != null)
                TreeCleared(this, EventArgs.Empty);
        }

        public void FireNodeChanged(NodeChangedEventArgs args)
        {
            if (NodeChanged != null)
                NodeChanged(this, args);
        }

        #endregion
    }
}
