/*
 * Event data for a child removal, naming the node whose child list changed and the node taken out;
 * ChildrenList fires it after the removed node is already detached.
 */
using System;

namespace Ralvelia.AppScan.Binding.Models.Tree
{
	public class NodeRemovedEventArgs : EventArgs
	{
		private ITreeModelNode parent;
		private ITreeModelNode removedNode;
		
		public NodeRemovedEventArgs( ITreeModelNode parent, ITreeModelNode removedNode )
		{
			this.parent = parent;
			this.removedNode = removedNode;
		}
		
		public ITreeModelNode Parent
		{
			get { return parent; }
		}
		
		public ITreeModelNode RemovedNode
		{
			get { return removedNode; }
		}
	}
}
