/*
 * Carries a node-replacement notification for a tree model: the parent whose child changed, plus
 * the node before and after the change, all fixed at construction and read-only.
 */
using System;

namespace Ralvelia.AppScan.Binding.Models.Tree
{
    public class NodeChangedEventArgs : EventArgs
    {
        private ITreeModelNode parent;
        private ITreeModelNode oldNode, newNode;

        public NodeChangedEventArgs(ITreeModelNode parent, ITreeModelNode oldNode, ITreeModelNode newNode)
        {
            this.parent = parent;
            this.oldNode = oldNode;
            this.newNode = newNode;
        }

        public ITreeModelNode Parent { get { return parent; } }
        public ITreeModelNode OldNode { get { return oldNode; } }
        public ITreeModelNode NewNode { get { return newNode; } }
    }
}
