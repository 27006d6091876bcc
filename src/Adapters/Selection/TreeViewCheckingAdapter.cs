/*
 * Uses the check boxes of a TreeView as a multi-item selection and keeps them in step with a list
 * selection model and a tree data model. Checking or unchecking a node in the view makes the base
 * adapter re-read the checked nodes through SelectedViewItems. The base adapter pushes selection
 * back to the view through SelectViewItem and DeselectViewItem. Changes from the tree model prune
 * the selection model, so nodes that were removed or replaced in the data no longer count as
 * selected.
 */
using System;
using System.Windows.Forms;

using System.Collections;

using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models.List;
using Ralvelia.AppScan.Binding.Models.Tree;

namespace Ralvelia.AppScan.Binding.Adapters.Selection
{
	/// <summary>
	/// Adapts a <see cref="TreeView"/> to use one of its check-boxes as the
	/// view selection.
	/// </summary>
	public class TreeViewCheckingAdapter : MultiSelectionAdapter
	{
		#region Private Members
        /// <summary>
        /// The tree view controlled by this adapter.
        /// </summary>
        private TreeView treeView;
		#endregion 

		#region Constructors & Finalizer
		/// <summary>
		/// <para>
		///		Creates a new <see cref="TreeViewCheckingAdapter"/> instance for the given
		///		tree view with the given selection.
		/// </para>
		/// </summary>
		/// <param name="context">The model-binding context.</param>
		/// <param name="treeView">The tree view to adapter.</param>
		/// <param name="selection">The selection model to use.</param>
		public TreeViewCheckingAdapter(AdapterContext context, TreeView treeView, IListModel selection) 
			: base(context, selection) 
		{
			this.treeView = treeView;
			// AfterCheck fires for user clicks and also for the programmatic Checked changes made
			// below.
			treeView.AfterCheck += new TreeViewEventHandler(treeView_AfterCheck);

			// The adapter context's model must be an ITreeModel, or this cast throws during
			// construction.
			ITreeModel treeModel = (ITreeModel) (context.Model);
			treeModel.NodeRemoved += new EventHandler(dataModel_NodeRemoved);
			treeModel.NodeChanged += new EventHandler(dataModel_NodeChanged);
		}
		#endregion
		
		#region Methods Override
		/// <summary>
		/// See <see cref="MultiSelectionAdapter.SelectViewItem"/>.
		/// </summary>
		protected override void SelectViewItem(Object viewItem) 
		{
			TreeNode node = (TreeNode) viewItem;
			// Checked is set only when it differs, so AfterCheck and the selection update that
			// follows happen only for a real change.
			if (!node.Checked) 
			{
				node.Checked = true;
			}
		}

		/// <summary>
		/// See <see cref="MultiSelectionAdapter.DeselectViewItem"/>.
		/// </summary>
		protected override void DeselectViewItem(Object viewItem) 
		{
			TreeNode node = (TreeNode) viewItem;
			// Same guard as in SelectViewItem, in the unchecking direction.
			if (node.Checked) 
			{
				node.Checked = false;
			}
		}
		#endregion 

		#region Event Handling
		/// <summary>
		/// <para>
		///		Called whenever a tree node is checked or unchecked.
		/// </para>
		/// <para>
		///		We call <see cref="MultiSelectionAdapter.OnViewSelectionChanged"/> to notify
		///		the PM of the change in selection state.
		/// </para>
		/// </summary>
		private void treeView_AfterCheck(Object sender, TreeViewEventArgs e) 
		{
			OnViewSelectionChanged();
		}

		/// <summary>
		/// Overriden.
		/// </summary>
		protected override IList SelectedViewItems
		{
			get
			{
				// The whole tree is walked on every read, and a new list is built each time.
				IList nodes = new ArrayList();
				foreach (TreeNode node in treeView.Nodes) 
				{
					// Each top-level node starts a depth-first walk over its own subtree.
					GetCheckedNodes(node, nodes);
				}
				
				return nodes;
			}
		}

		private void GetCheckedNodes(TreeNode root, IList nodes) 
		{
			// The parent is added before its children. For example, if A is checked and its
			// children B (unchecked) and C (checked) follow, the result is [A, C].
			if (root.Checked) 
			{
				nodes.Add(root);
			}

			// Children are visited even when the parent is unchecked, so a checked node under an
			// unchecked parent is still collected.
			foreach (TreeNode node in root.Nodes) 
			{
				GetCheckedNodes(node, nodes);
			}
		}
		#endregion

		#region ITreeModel Event Handling
		/// <summary>
		/// <seealso cref="ITreeModel"/>.<see cref="ITreeModel.NodeRemoved"/>.
		/// </summary>
		private void dataModel_NodeRemoved(Object sender, EventArgs e) 
		{
			NodeRemovedEventArgs args = (NodeRemovedEventArgs) e;
			// The removed node's descendants leave the data model with it, so they are all dropped
			// from the selection.
			RemoveSubtree(args.RemovedNode);
		}

		/// <summary>
		/// <seealso cref="ITreeModel"/>.<see cref="ITreeModel.NodeChanged"/>.
		/// </summary>
		private void dataModel_NodeChanged(Object sender, EventArgs e) 
		{
			NodeChangedEventArgs args = (NodeChangedEventArgs) e;
			ITreeModelNode oldNode = args.OldNode;
			ITreeModelNode newNode = args.NewNode;

			// Looks up the view node that shows the new data node, to read its current check
			// state.
			TreeNode viewItem = (TreeNode) context.GetViewItem(newNode);

			// The old subtree is pruned when the node was replaced by a different instance, or
			// when it is the same instance but its view node is unchecked. A same-instance change
			// to a checked node leaves the selection as it is.
			if (oldNode != newNode || !viewItem.Checked) 
			{
				RemoveSubtree(args.OldNode);
			}
		}

		/// <summary>
		/// Removes the entire subtree rooted at <paramref name="node"/> from the selection
		/// model.
		/// </summary>
		/// <param name="node">The node to remove.</param>
		private void RemoveSubtree(ITreeModelNode node) 
		{
			// Removes the node and then recurses into its children, so the whole subtree leaves
			// the selection model.
			selectionModel.Remove(node);
			foreach (ITreeModelNode child in node.Children) 
			{
				RemoveSubtree(child);
			}
		}
		#endregion
	}
}
