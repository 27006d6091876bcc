/*
 * Contract TreeViewAdapter uses to draw model nodes: CreateNewNode makes the TreeNode, RenderNode
 * then fills it, and RenderNode alone is called again when a node changes in place.
 */
using Ralvelia.AppScan.Binding.Models.Tree;
using System.Windows.Forms;

namespace Ralvelia.AppScan.Binding.Adapters.Renderer
{
	public interface ITreeViewNodeRenderer
	{
		/// <summary>
		/// Create and return a new node
		/// </summary>
		/// <param name="modelNode">tree model node</param>
		/// <returns>new tree view node</returns>
		TreeNode CreateNewNode(ITreeModelNode modelNode);
		
		/// <summary>
		/// Renders the specified tree model node
		/// </summary>
		/// <param name="modelNode">the node to renderer</param>
		/// <param name="viewNode">the renderer node</param>
		void RenderNode(ITreeModelNode modelNode, TreeNode viewNode);
	}
}
