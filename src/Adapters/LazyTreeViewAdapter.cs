/*
 * Extends the tree adapter to load children on demand. A node whose model reports children but has
 * none loaded gets one placeholder child, so the view shows it as expandable. Expanding the node
 * clears the placeholder and asks the model node to populate itself. Every model node must be an
 * ILazyTreeModelNode, or the casts throw.
 */
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Adapters.Renderer;
using Ralvelia.AppScan.Binding.Models.Tree;

namespace Ralvelia.AppScan.Binding.Adapters
{
	public class LazyTreeViewAdapter : TreeViewAdapter
	{
		public LazyTreeViewAdapter(TreeView treeView, ITreeModel model) :
			base(treeView, model)
		{
			init();
		}

		public LazyTreeViewAdapter(TreeView treeView, ITreeModel model, ITreeViewNodeRenderer renderer) :
			base(treeView, model, renderer) 
		{
			init();
		}

		private void init()
		{
			treeView.BeforeExpand += new TreeViewCancelEventHandler(treeView_BeforeExpand);
		}

		private void treeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			TreeNode viewNode = e.Node;
			ILazyTreeModelNode node = (ILazyTreeModelNode) Context.GetModelItem(viewNode);
			// Only nodes with no loaded model children are cleared and populated; once children
			// exist, later expansions do nothing here.
			if (node.Children.Count == 0)
			{
				viewNode.Nodes.Clear();
				node.PopulateChildren();
			}
		}
		
		protected override void RenderNode(ITreeModelNode modelNode, TreeNode viewNode)
		{
			base.RenderNode(modelNode, viewNode);
			ILazyTreeModelNode node = (ILazyTreeModelNode) modelNode;
			if (node.HasChildren() && modelNode.Children.Count == 0)
			{
				// The placeholder is a fresh node from the renderer that is never rendered or
				// connected to the context.
				viewNode.Nodes.Add(render.CreateNewNode(modelNode));
			}
		}
	}
}
