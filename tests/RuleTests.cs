using System;
using System.Collections;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Models;
using Ralvelia.AppScan.Binding.Models.List;
using Ralvelia.AppScan.Gui.UserControls;
using Xunit;

namespace Ralvelia.AppScan.Binding.Tests
{
	/// <summary>
	/// The rules and error paths that the jobs rest on.
	/// </summary>
	public class RuleTests
	{
		[Fact]
		public void SelectionAndCheckingBindersRefuseControlsInTheWrongMode()
		{
			ListBox single = new ListBox(), multi = new ListBox();
			multi.SelectionMode = SelectionMode.MultiExtended;
			ListView singleView = new ListView(), multiView = new ListView();
			singleView.MultiSelect = false;
			VirtualListView virtualView = new VirtualListView();
			TreeView tree = new TreeView();
			using (Ui.Show(single, multi, singleView, multiView, virtualView, tree))
			{
				ArrayListModel items = new ArrayListModel(new object[] { "a" });
				Assert.Throws<NotSupportedException>(() => BindingUtilities.BindSelection(BindingUtilities.Bind(multi, items), multi, new ValueHolder()));
				Assert.Throws<NotSupportedException>(() => BindingUtilities.BindSelection(BindingUtilities.Bind(single, items), single, new ArrayListModel()));
				Assert.Throws<NotSupportedException>(() => BindingUtilities.BindSelection(BindingUtilities.Bind(singleView, items, false), singleView, new ArrayListModel()));
				Assert.Throws<NotSupportedException>(() => BindingUtilities.BindSelection(BindingUtilities.Bind(multiView, items, false), multiView, new ValueHolder()));
				Assert.Throws<NotSupportedException>(() => BindingUtilities.BindChecking(BindingUtilities.Bind(multiView, items, false), multiView, new ArrayListModel()));
				Assert.Throws<NotSupportedException>(() => BindingUtilities.BindSelection(BindingUtilities.Bind(virtualView, items, true), virtualView, new ValueHolder()));
				Assert.Throws<NotSupportedException>(() => BindingUtilities.BindChecking(BindingUtilities.Bind(tree, new Models.Tree.DefaultTreeModel()), tree, new ArrayListModel()));
			}
		}

		[Fact]
		public void ToolBarButtonWithoutReplacementIsDisabledInPlace()
		{
			ToolBar toolBar = new ToolBar();
			ToolBarButton button = new ToolBarButton("t");
			toolBar.Buttons.Add(button);
			using (Ui.Show(toolBar))
			{
				Command command = new Command(delegate(ICommand c) { });
				BindingUtilities.BindCommand(button, command);
				command.Enabled = false;
				Assert.Same(button, toolBar.Buttons[0]);
				Assert.False(button.Enabled);
			}
		}

		[Fact]
		public void UnknownPropertiesAreRefusedByName()
		{
			MissingMemberException error = Assert.Throws<MissingMemberException>(
				() => BindingUtilities.ConnectProperties(new CheckBox(), "Checked", new CheckBox(), "Nope"));
			Assert.Contains("Nope", error.Message);
			Assert.Throws<MissingMemberException>(() => new PresentationModel(new Person("a")).GetValueModel("Nope"));
		}

		[Fact]
		public void ValueHolderRaisesOnlyRealChanges()
		{
			ValueHolder holder = new ValueHolder(1);
			int raised = 0;
			holder.ValueChanged += (s, e) => raised++;
			holder.Value = 1;
			holder.Value = 2;
			holder.Value = null;
			holder.Value = null;
			Assert.Equal(2, raised);
		}

		[Fact]
		public void ListModelReportsWhereItChanged()
		{
			ArrayListModel model = new ArrayListModel(new object[] { "a", "b" });
			ArrayList seen = new ArrayList();
			model.ItemsModified += (s, e) =>
			{
				ListModelEventArgs args = (ListModelEventArgs) e;
				seen.Add(args.Type + " " + args.FirstIndex + "-" + args.LastIndex + " of " + model.Count);
			};
			model.ItemRemoved += (s, e) => seen.Add("removed " + ((ItemRemovedEventArgs) e).Index);
			model.ItemAdded += (s, e) => seen.Add("added " + ((ItemAddedEventArgs) e).Index);
			model.Remove("absent");
			model.AddRange(new object[0]);
			model.AddRange(new object[] { "c", "d" });
			model.Insert(1, "x");
			model.Remove("c");
			model.Clear();
			Assert.Equal(new object[] { "Added 2-3 of 4", "added 1", "removed 3", "BeforeRemoved 0-3 of 4" }, seen.ToArray());
		}

		[Fact]
		public void TreeModelReportsAddsWithIndexAndClearedWhenItsLastNodeGoes()
		{
			Models.Tree.DefaultTreeModel model = new Models.Tree.DefaultTreeModel();
			Models.Tree.DefaultTreeModelNode first = new Models.Tree.DefaultTreeModelNode("1"), second = new Models.Tree.DefaultTreeModelNode("2");
			ArrayList added = new ArrayList();
			model.NodeAdded += (s, e) => added.Add(((Models.Tree.NodeAddedEventArgs) e).Parent + " " + ((Models.Tree.NodeAddedEventArgs) e).Index);
			model.RootNode.Children.Add(first);
			model.RootNode.Children.Add(second);
			first.Children.Add(new Models.Tree.DefaultTreeModelNode("1.1"));
			Assert.Equal(new object[] { model.RootNode + " 0", model.RootNode + " 1", "1 0" }, added.ToArray());
			int cleared = 0;
			model.TreeCleared += (s, e) => cleared++;
			model.RootNode.Children.Remove(first);
			Assert.Equal(0, cleared);
			model.RootNode.Children.Remove(second);
			Assert.Equal(1, cleared);
		}
	}
}
