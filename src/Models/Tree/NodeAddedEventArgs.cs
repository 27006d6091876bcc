/*
 * Reports a node added to a tree model, carrying the parent, the added node and the child index it
 * was placed at, all fixed at construction and read-only.
 */
using System;

namespace Ralvelia.AppScan.Binding.Models.Tree
{
    public class NodeAddedEventArgs : EventArgs
    {
        private ITreeModelNode parent;
        private ITreeModelNode addedNode;
        private int index;

        public NodeAddedEventArgs(ITreeModelNode parent, ITreeModelNode addedNode, int index) 
        {
            this.parent = parent;
            this.addedNode = addedNode;
            this.index = index;
        }

        public ITreeModelNode Parent { get { return parent; } }
        public ITreeModelNode AddedNode { get { return addedNode; } }
        public int Index { get { return index; } }
    }
}
