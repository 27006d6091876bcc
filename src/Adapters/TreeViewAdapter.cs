/*
 * Mirrors an ITreeModel in a TreeView. Node added, removed and changed events are applied to the
 * view, and each model node is paired with its TreeNode in an AdapterContext. RenderSubTree builds
 * subtrees by creating, rendering and connecting each node depth-first, and DisconnectSubTreeItems
 * takes them apart, so context.GetViewItem only finds nodes that went through RenderSubTree. The
 * model root has no TreeNode of its own: its children go straight into treeView.Nodes. The
 * renderer creates each node and sets its text, and subclasses can extend RenderNode.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Adapters.Renderer;
using Ralvelia.AppScan.Binding.Models.Tree;

namespace Ralvelia.AppScan.Binding.Adapters
{
	public class TreeViewAdapter
	{
		protected TreeView treeView;

		protected ITreeModel model;

		protected ITreeViewNodeRenderer render;

		private AdapterContext context;

		public TreeViewAdapter(TreeView treeView, ITreeModel model) : 
			this(treeView, model, new DefaultTreeViewNodeRenderer())  { }

		public TreeViewAdapter(TreeView treeView, ITreeModel model, ITreeViewNodeRenderer renderer)
		{
			this.treeView = treeView;
			this.model = model;
			this.render = renderer;
			// Subclasses reach this context through Context to map TreeNodes back to model nodes.
			context = new AdapterContext(treeView, model);
			// The nodes the model already holds are shown before later node events are followed.
			foreach (ITreeModelNode child in model.RootNode.Children)
				treeView.Nodes.Add(RenderSubTree(child));
			
			model.NodeAdded += new EventHandler(model_NodeAdded);
			model.NodeRemoved += new EventHandler(model_NodeRemoved);
			model.NodeChanged += new EventHandler(model_NodeChanged);

			treeView.AfterLabelEdit +=new NodeLabelEditEventHandler(treeView_AfterLabelEdit);
		}

		public AdapterContext Context { get { return context; } }
		
		/// <summary>
		/// Handle NodeAddedEvent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void model_NodeAdded(object sender, EventArgs e)
		{
			NodeAddedEventArgs args = (NodeAddedEventArgs) e;

			ITreeModelNode node = args.AddedNode;
			ITreeModelNode parent = args.Parent;
			// The parent must be the root or a node that is already rendered and connected, so
			// that its TreeNode can be found.
			IList parentList = GetViewParentList(parent);
			int index = args.Index;
			// The added node's whole subtree is rendered and connected before it is inserted. An
			// index at or past Count appends: with Count 3 and index 5, the node goes to position
			// 3.
			TreeNode viewNode = RenderSubTree(node);

			// Appending new child to the view - ignore possible Range error 
			if (index >= parentList.Count)
				parentList.Add(viewNode);
			else
				parentList.Insert(index, viewNode);
		}

		/// <summary>
		/// Handle NodeRemovedEvent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void model_NodeRemoved(object sender, EventArgs e)
		{
			NodeRemovedEventArgs args = (NodeRemovedEventArgs) e;
			ITreeModelNode node = args.RemovedNode;
			ITreeModelNode parent = args.Parent;
			TreeNode viewNode = (TreeNode) context.GetViewItem(node);
			IList parentList = GetViewParentList(parent);
				
			// The view node is detached first. The removed node and every descendant are then
			// disconnected, so the context keeps no pairs for nodes that are gone.
			parentList.Remove(viewNode);
			
			DisconnectSubTreeItems(node);
		}

		/// <summary>
		/// Handle NodeChanged event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void model_NodeChanged(object sender, EventArgs e)
		{
			NodeChangedEventArgs args = (NodeChangedEventArgs) e;
			ITreeModelNode oldNode = args.OldNode;
			ITreeModelNode node = args.NewNode;
			ITreeModelNode parent = args.Parent;
			TreeNode treeNode = (TreeNode) context.GetViewItem(oldNode);
			// This is a reference comparison. A different node object replaces the whole view
			// subtree at the same position, while the same object is only rendered again, and its
			// child TreeNodes are left as they are.
			if (node != oldNode)
			{
				IList parentList = GetViewParentList(parent);
				int index = parentList.IndexOf(treeNode);
				TreeNode viewNode = RenderSubTree(node);
				parentList[index] = viewNode;
				// The old subtree is disconnected only after the new subtree is connected and put
				// in its slot.
				DisconnectSubTreeItems(oldNode);
			}
			else
			{
				RenderNode(node, treeNode);
			}
		}

		private void treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			throw new NotImplementedException("currently, editing is not supported");
		}
		/// <summary>
		/// Get the view's parent node list for adding or deleting of new
		/// children.
		/// </summary>
		/// <param name="modelParent">the view node parent.</param>
		/// <returns>the nodes that whould be manipulated for adding and removing
		/// children</returns>
		private IList GetViewParentList(ITreeModelNode modelParent)
		{
			// The root is found by reference comparison with model.RootNode.
			if (modelParent != model.RootNode)
				return ((TreeNode) context.GetViewItem(modelParent)).Nodes;
			else
				return treeView.Nodes;
		}

		/// <summary>
		/// Overridable so subclasses can add to a node after the renderer has set it up; it runs
		/// for both new and changed nodes.
		/// </summary>
		protected virtual void RenderNode(ITreeModelNode modelRoot, TreeNode viewNode)
		{
			render.RenderNode(modelRoot, viewNode);
		}

		/// <summary>
		/// draw subtree in TreeView control by DFS TreeModel while mainataining
		/// context
		/// </summary>
		/// <param name="modelNode">root to draw and draw all it's children</param>
		private TreeNode RenderSubTree(ITreeModelNode modelNode)
		{
			// Depth-first: each node is created, rendered and connected before its children, and
			// the children are added in model order.
			TreeNode viewNode = render.CreateNewNode(modelNode);
			RenderNode(modelNode, viewNode);

			context.ConnectItems(modelNode, viewNode);

			// render children 
			foreach (ITreeModelNode child in modelNode.Children)
			{
				viewNode.Nodes.Add(RenderSubTree(child));
			}
			return viewNode;
		}

		private void DisconnectSubTreeItems(ITreeModelNode modelNode)
		{
			// Each model node in the subtree is unpaired from its own TreeNode, top-down.
			context.DisconnectItems(modelNode, context.GetViewItem(modelNode));

			// disconnect children 
			foreach (ITreeModelNode child in modelNode.Children)
			{
				DisconnectSubTreeItems(child);
			}
		}
	}
}
