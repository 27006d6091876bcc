/*
 * Gives tree model nodes a child list that keeps parent links and tree-model membership consistent
 * and reports structural changes. Each insert, removal or replacement through ChildrenList sets
 * the child's Parent. The Parent setter copies the parent's TreeModel, and the TreeModel setter
 * pushes it down through the whole subtree. Events go to the parent's TreeModel only when one is
 * set, so nodes assembled while detached fire no events.
 */
using System;
using System.Collections;

namespace Ralvelia.AppScan.Binding.Models.Tree
{
	public class AbstractTreeModelNode : ITreeModelNode
	{
		public AbstractTreeModelNode()
		{
			children = new ChildrenList(this);
		}
		
		#region Code for ITreeModelNode's members
		
		public IList Children
		{
			get { return children; }
		}
		
		public ITreeModelNode Parent
		{
			get { return parent; }
			set 
			{ 
				// Clearing the parent also clears TreeModel for this node and, through the
				// TreeModel setter, for all its descendants.
				parent = value;
				TreeModel = parent != null ? parent.TreeModel : null;
			}
		}
		
		public ITreeModel TreeModel
		{
			get { return treeModel; }
			set 
			{
				// The early return ends the recursive push once a subtree already has the model,
				// and keeps a repeated assignment from walking the children again.
				if (treeModel == value)
					return;
				
				treeModel = value;
				foreach (ITreeModelNode child in children)
					child.TreeModel = treeModel;
			}
		}
		
		#endregion
		
		private ITreeModel treeModel;
		private ITreeModelNode parent;
		private IList children;
		
		#region ChildrenList implementation
		
		private class ChildrenList : IList
		{
			private ITreeModelNode parent;
			private IList list;
			
			public ChildrenList(ITreeModelNode parent)
			{
				this.parent = parent;
				this.list = new ArrayList();
			}
			
			private void notifyAdded(ITreeModelNode node, int index)
			{
				if (parent.TreeModel != null)
					parent.TreeModel.FireNodeAdded(new NodeAddedEventArgs(parent, node, index));
			}
			
			private void notifyRemoved(ITreeModelNode node)
			{
				if (parent.TreeModel != null)
					parent.TreeModel.FireNodeRemoved(new NodeRemovedEventArgs(parent, node));
			}
			
			private void notifyChanged(ITreeModelNode oldNode, ITreeModelNode newNode)
			{
				if (parent.TreeModel != null)
					parent.TreeModel.FireNodeChanged(new NodeChangedEventArgs(parent, oldNode, newNode));
			}
			
			#region Code for IList's members
			
			public int Add(object value)
			{
				ITreeModelNode node = (ITreeModelNode)value;
				// The index is read before adding so the event reports the new child's position;
				// with 3 children the new one is reported at index 3.
				int index = list.Count;
				// Parent is set before the event so the added node already carries the tree model
				// when listeners see it.
				node.Parent = parent;
				int result = list.Add(node);
				notifyAdded(node, index);
				return result;
			}
			
			public bool Contains(object value)
			{
				return list.Contains(value);
			}
			
			public void Clear()
			{
				// Walks from the end so each RemoveAt leaves the earlier indices valid; one
				// NodeRemoved fires per child.
				for (int i = list.Count - 1; i >= 0; i--)
					RemoveAt(i);
			}
			
			public int IndexOf(object value)
			{
				return list.IndexOf(value);
			}
			
			public void Insert(int index, object value)
			{
				ITreeModelNode node = (ITreeModelNode)value;
				node.Parent = parent;
				list.Insert(index, node);
				notifyAdded(node, index);
			}
			
			public void Remove(object value)
			{
				// Values not in the list are ignored without an event.
				if (!list.Contains(value))
					return;
				
				ITreeModelNode node = (ITreeModelNode)value;
				node.Parent = null;
				list.Remove(node);
				notifyRemoved(node);
			}
			
			public void RemoveAt(int index)
			{
				// The indexer throws for a bad index before any parent link is touched.
				ITreeModelNode node = (ITreeModelNode)this[index];
				node.Parent = null;
				list.RemoveAt(index);
				notifyRemoved(node);
			}
			
			public object this[int index]
			{
				get { return list[index];}
				set 
				{
					// Replacement fires one NodeChanged carrying both nodes rather than a removal
					// and an add.
					ITreeModelNode oldNode = (ITreeModelNode)this[index];
					ITreeModelNode newNode = (ITreeModelNode)value;
					oldNode.Parent = null;
					newNode.Parent = parent;
					list[index] = newNode;
					notifyChanged(oldNode, newNode);
				}
			}
			
			public int Count { get { return list.Count; }}
			public object SyncRoot { get { return list.SyncRoot; }}
			public bool IsSynchronized { get { return list.IsSynchronized; }}
			public bool IsReadOnly { get { return list.IsReadOnly; }}
			public bool IsFixedSize { get { return list.IsFixedSize; }}
			public void CopyTo(System.Array array, int index)
			{
				list.CopyTo(array, index);
			}
			public IEnumerator GetEnumerator()
			{
				return list.GetEnumerator();
			}
			
			#endregion
		}
		#endregion
	}
}
