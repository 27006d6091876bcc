/*
 * Tree with a root node and change events; TreeViewAdapter listens to NodeAdded, NodeRemoved and
 * NodeChanged and casts their arguments to the matching argument types.
 */
using System;

namespace Ralvelia.AppScan.Binding.Models.Tree
{
	public interface ITreeModel
	{
		ITreeModelNode RootNode { get; }
		
		event EventHandler NodeAdded;

		void FireNodeAdded(NodeAddedEventArgs args);

		event EventHandler NodeRemoved;

		void FireNodeRemoved(NodeRemovedEventArgs args);

		event EventHandler NodeChanged;

		void FireNodeChanged(NodeChangedEventArgs args);

		event EventHandler TreeCleared;
	}
}
