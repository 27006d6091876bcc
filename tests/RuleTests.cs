/*
 * Checks the rules the binding jobs depend on: which control modes the selection and checking
 * binders accept, how unknown property names fail, when value, list and tree models raise their
 * events and with which indices, and how list controls and list converters handle ranges,
 * self-replacement and copying. The tests reuse the helpers from JobTests and Ui.Show, and
 * HashList supplies a list converter whose two directions are easy to trace.
 */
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
				// Each line pairs a control with the wrong model kind or a missing mode: a
				// multi-selection ListBox with one value, a single-selection ListBox or ListView
				// with a list, a multi-selection ListView or VirtualListView with one value, and
				// checking on a ListView or TreeView without CheckBoxes.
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
				// Without the third argument the button is not replaced: disabling the command
				// keeps the same instance in the toolbar and turns it off.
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
			// The error message names the missing property.
			Assert.Contains("Nope", error.Message);
			Assert.Throws<MissingMemberException>(() => new PresentationModel(new Person("a")).GetValueModel("Nope"));
		}

		[Fact]
		public void ValueHolderRaisesOnlyRealChanges()
		{
			ValueHolder holder = new ValueHolder(1);
			int raised = 0;
			holder.ValueChanged += (s, e) => raised++;
			// Writing 1 over 1 and null over null raise nothing; 1 to 2 and 2 to null raise one
			// event each, so the count is 2.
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
			// Trace: removing an absent item and adding an empty range raise nothing. Adding c,d
			// to a,b raises one Added range 2-3, seen with the count already 4. Inserting x at 1
			// raises ItemAdded 1, and removing c from a,x,b,c,d raises ItemRemoved 3. Clear raises
			// BeforeRemoved 0-3 while the count is still 4.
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
			// Each add reports its parent and its index under that parent; the root appears
			// through its own ToString, and node first appears as "1".
			model.NodeAdded += (s, e) => added.Add(((Models.Tree.NodeAddedEventArgs) e).Parent + " " + ((Models.Tree.NodeAddedEventArgs) e).Index);
			model.RootNode.Children.Add(first);
			model.RootNode.Children.Add(second);
			first.Children.Add(new Models.Tree.DefaultTreeModelNode("1.1"));
			Assert.Equal(new object[] { model.RootNode + " 0", model.RootNode + " 1", "1 0" }, added.ToArray());
			int cleared = 0;
			model.TreeCleared += (s, e) => cleared++;
			// TreeCleared fires only when the root's last child goes, not on the first removal.
			model.RootNode.Children.Remove(first);
			Assert.Equal(0, cleared);
			model.RootNode.Children.Remove(second);
			Assert.Equal(1, cleared);
		}

		[Fact]
		public void SelectionModelsCanBeClearedAndRangeAdded()
		{
			JobTests.WithBoundSelections((list, checks, selected, checkedItems) =>
			{
				// Range adds to the selection and checking models select and check rows 0 and 2;
				// clearing each model then empties both the model and its control.
				selected.AddRange(new object[] { "a", "c" });
				checkedItems.AddRange(new object[] { "a", "c" });
				Assert.Equal(new int[] { 0, 2 }, JobTests.ToInts(list.SelectedIndices));
				Assert.Equal(new int[] { 0, 2 }, JobTests.ToInts(checks.CheckedIndices));

				selected.Clear();
				checkedItems.Clear();
				Assert.Empty(selected);
				Assert.Empty(list.SelectedIndices);
				Assert.Empty(checkedItems);
				Assert.Empty(checks.CheckedIndices);
			});
		}

		[Fact]
		public void MisspeltPropertyDoesNotBreakAModelSwap()
		{
			TextBox text = new TextBox();
			using (Ui.Show(text))
			{
				// The presentation model is built over a ValueHolder holding the person; the
				// failed lookup of "Nmae" must not stop the bound Name model from following the
				// swap to kim.
				PresentationModel model = new PresentationModel(new ValueHolder(new Person("Ann")));
				BindingUtilities.BindProperty(text, "Text", model.GetValueModel("Name"));
				Assert.Throws<MissingMemberException>(() => model.GetValueModel("Nmae"));
				Person kim = new Person("Kim");
				model.ModelHolder.Value = kim;
				text.Text = "Zed";
				Assert.Equal("Zed", kim.Name);
			}
		}

		[Fact]
		public void ListControlsShowRangesAndItemsReplacedByThemselves()
		{
			ComboBox combo = new ComboBox();
			ListView view = new ListView();
			using (Ui.Show(combo, view))
			{
				ArrayListModel words = new ArrayListModel(new object[] { "one", "two" });
				ArrayListModel numbers = new ArrayListModel(new object[] { 10, 20, 30 });
				BindingUtilities.Bind(combo, words);
				BindingUtilities.Bind(view, numbers, false);

				words.AddRange(new object[] { "e1", "e2" });
				// Writing an item over itself and writing a boxed 10 over 10 leave the shown rows
				// unchanged, while the range add appends both new words.
				words[1] = words[1];
				numbers[0] = (object) 10;
				Assert.Equal(new object[] { "one", "two", "e1", "e2" }, JobTests.ToArray(combo.Items));
				Assert.Equal(new string[] { "10", "20", "30" }, JobTests.Texts(view.Items));
				words.Clear();
				Assert.Empty(combo.Items);
			}
		}

		[Fact]
		public void ListConverterConvertsRangesCopiesAndEvents()
		{
			ListBox list = new ListBox();
			using (Ui.Show(list))
			{
				ArrayListModel numbers = new ArrayListModel(new object[] { 1, 2 });
				HashList hashes = new HashList(numbers);
				BindingUtilities.Bind(list, hashes);

				// The range add through the converter drops the leading character and parses,
				// storing the int 7 in numbers; CopyTo at offset 2 into five slots leaves the
				// first two null and writes the converted strings.
				hashes.AddRange(new object[] { "#7" });
				Assert.Equal(7, numbers[2]);
				Assert.Equal("#7", hashes[2]);
				object[] copy = new object[5];
				hashes.CopyTo(copy, 2);
				Assert.Equal(new object[] { null, null, "#1", "#2", "#7" }, copy);

				// numbers 1,2,7 plus 3, with 9 written at 0, gives 9,2,7,3; Remove(2) removes the
				// value 2, not index 2, leaving 9,7,3, shown as #9,#7,#3.
				numbers.Add(3);
				numbers[0] = 9;
				numbers.Remove(2);
				Assert.Equal(new object[] { "#9", "#7", "#3" }, JobTests.ToArray(list.Items));
			}
		}
	}

	/// <summary>Shows an int list as "#n" strings.</summary>
	public class HashList : Converters.AbstractListConverter
	{
		public HashList(IListModel subject) : base(subject) { }

		protected override object ConvertFromSubject(object subjectValue) { return "#" + subjectValue; }

		/// <summary>
		/// Substring(1) drops the first character, so "#7" becomes 7; text that does not parse as
		/// an int throws FormatException.
		/// </summary>
		protected override object ConvertToSubject(object value) { return int.Parse(((string) value).Substring(1)); }
	}
}
