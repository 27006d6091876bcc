/*
 * Binds a tree view's selected node to a single-selection value model. The base
 * SingleSelectionAdapter reads and writes the node through SelectedViewItem. It is told to re-read
 * the control whenever a node is selected or a branch collapses.
 */
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters.Selection
{
	public class TreeViewSingleSelectionAdapter : SingleSelectionAdapter
	{
		private TreeView treeView;

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="context"></param>
		/// <param name="treeView"></param>
		/// <param name="selection"></param>
		public TreeViewSingleSelectionAdapter(AdapterContext context, TreeView treeView, IValueModel selection) : base(context, selection)
		{
			this.treeView = treeView;
			this.treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
			// Collapsing a branch runs the same handler, so the base class also re-reads the
			// selection after a collapse.
			this.treeView.AfterCollapse += new TreeViewEventHandler(treeView_AfterSelect);
		}

		/// <summary>
		/// Gets/Sets the selected view item from the view
		/// </summary>
		protected override object SelectedViewItem
		{
			get { return treeView.SelectedNode; }
			// The cast accepts only a TreeNode or null; any other object throws
			// InvalidCastException.
			set { treeView.SelectedNode = (TreeNode) value; }
		}
		
		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			base.OnControlSelectionChanged();		
		}
	}
}
