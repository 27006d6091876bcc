/*
 * Default tree renderer: it creates an empty TreeNode for each model node and sets its text to the
 * model node's ToString() result.
 */
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Models.Tree;

namespace Ralvelia.AppScan.Binding.Adapters.Renderer
{
	public class DefaultTreeViewNodeRenderer : ITreeViewNodeRenderer
	{
		public DefaultTreeViewNodeRenderer()
		{
		}

		/// <summary>
		/// Create and return a new node
		/// </summary>
		/// <param name="modelNode">tree model node</param>
		/// <returns>new tree view node</returns>
		public TreeNode CreateNewNode(ITreeModelNode modelNode)
		{
			// The model node is not used here; the new node has no text until RenderNode fills it
			// in.
			return new TreeNode();
		}
		
		/// <summary>
		/// Renders the specified tree model node
		/// </summary>
		/// <param name="modelNode">the node to renderer</param>
		/// <param name="viewNode">the renderer node</param>
		public void RenderNode(ITreeModelNode modelNode, TreeNode viewNode)
		{
			viewNode.Text = modelNode.ToString();
		}
	}
}
