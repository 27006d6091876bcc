/*
 * Tracks the tree node last targeted by a right mouse press, or by the Apps key pressed with no
 * modifier keys, and publishes it to a selection model. The tracked node is kept apart from the
 * tree view's own SelectedNode, so a model update only replaces the stored node and never moves
 * the visible selection.
 */
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters.Selection
{
    public class TreeViewSingleRightSelectionAdapter : SingleSelectionAdapter
    {
        private TreeView treeView;
        private TreeNode currentViewNode;

        public TreeViewSingleRightSelectionAdapter(AdapterContext context, TreeView treeView, IValueModel selection)
            : base(context, selection)
        {
            this.treeView = treeView;

            treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(treeView_MouseDown);
            treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(treeView_KeyDown);
        }

        protected override object SelectedViewItem
        {
            get
            {
                return currentViewNode; 
            }
            set
            {
                currentViewNode = (TreeNode)value;
            }
        }

        private void treeView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            TreeNode node = treeView.GetNodeAt(e.X, e.Y);
            // A right-click on empty space leaves the stored node and the model value unchanged.
            if (node != null)
            {
                currentViewNode = node;
                OnControlSelectionChanged();
            }
        }

        private void treeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Alt && !e.Control && !e.Shift && e.KeyValue == (int)Keys.Apps)
            {
                // The key path takes the tree's current SelectedNode, which is null when nothing
                // is selected; that null is then passed to the context lookup.
                currentViewNode = treeView.SelectedNode;
                OnControlSelectionChanged();
            }
        }
    }
}
