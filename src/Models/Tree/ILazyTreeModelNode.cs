/*
 * Tree node that can report children before they are loaded.
 */
namespace Ralvelia.AppScan.Binding.Models.Tree
{
	public interface ILazyTreeModelNode : ITreeModelNode
	{
		bool HasChildren();

		void PopulateChildren();
	}
}
