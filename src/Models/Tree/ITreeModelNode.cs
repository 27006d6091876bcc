/*
 * Tree node that holds its children, its parent and its owning tree model.
 */
using System.Collections;

namespace Ralvelia.AppScan.Binding.Models.Tree
{
	public interface ITreeModelNode
	{
		IList Children { get; }

		ITreeModelNode Parent { get; set; }

		ITreeModel TreeModel { get; set; }
		
	}
}
