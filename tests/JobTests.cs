/*
 * Drives each binding job end to end: every test builds real WinForms controls, places them on a
 * shown form through Ui.Show, binds them to value, list or tree models through BindingUtilities,
 * then changes one side and asserts that the other followed. Changes are checked in both
 * directions, model to control and control to model, and some tests also read the events raised
 * along the way. The static helpers at the bottom flatten control and model collections into
 * arrays so xUnit compares them element by element, and RuleTests reuses them. Person, LazyNode
 * and UpperCaseList are small models built for these tests.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Adapters.Renderer;
using Ralvelia.AppScan.Binding.Converters;
using Ralvelia.AppScan.Binding.Models;
using Ralvelia.AppScan.Binding.Models.List;
using Ralvelia.AppScan.Binding.Models.Tree;
using Ralvelia.AppScan.Gui.UserControls;
using Xunit;
using Action = Ralvelia.AppScan.Binding.Models.Action;

namespace Ralvelia.AppScan.Binding.Tests
{
	/// <summary>
	/// One test per job of the library, each driving real controls through BindingUtilities.
	/// </summary>
	public class JobTests
	{
		[Fact]
		public void Job01_PropertiesFollowEachOtherThroughConverters()
		{
			TextBox text = new TextBox();
			CheckBox check = new CheckBox();
			CheckBox mirror = new CheckBox();
			// The using disposes the form that Ui.Show returns; that form is already shown, with
			// each control's handle created, before any binding is made.
			using (Ui.Show(text, check, mirror))
			{
				ValueHolder number = new ValueHolder(5);
				ValueModelEventArgs seen = null;
				number.ValueChanged += (s, e) => seen = (ValueModelEventArgs) e;
				// Binding through the converter puts the int 5 into the box as "5" at once; typing
				// "42" is parsed back, so the holder reports old value 5 and new value 42.
				BindingUtilities.BindProperty(text, "Text", new Int2StringConverter(number));
				Assert.Equal("5", text.Text);

				text.Text = "42";
				Assert.Equal(42, number.Value);
				Assert.Equal(5, seen.OldValue);
				Assert.Equal(42, seen.NewValue);
				number.Value = 7;
				Assert.Equal("7", text.Text);

				// ConnectProperties works both ways: checking the first box checks the mirror, and
				// unchecking the mirror unchecks the first.
				BindingUtilities.ConnectProperties(check, "Checked", mirror, "Checked");
				check.Checked = true;
				Assert.True(mirror.Checked);
				mirror.Checked = false;
				Assert.False(check.Checked);

				ValueHolder first = new ValueHolder("a"), second = new ValueHolder();
				// Connecting copies the first model's value into the second at once, which is why
				// second reads "a" before any write to it.
				BindingUtilities.ConnectValueModels(first, second);
				Assert.Equal("a", second.Value);
				second.Value = "b";
				Assert.Equal("b", first.Value);
			}
		}

		[Fact]
		public void Job02_TargetListFollowsSourceList()
		{
			ListBox list = new ListBox();
			using (Ui.Show(list))
			{
				ArrayListModel source = new ArrayListModel(new object[] { "a", "b" });
				ArrayListModel target = new ArrayListModel();
				BindingUtilities.ConnectListModels(source, target);
				BindingUtilities.Bind(list, target);

				// Source trace: a,b plus c gives a,b,c; inserting z at 0 gives z,a,b,c; removing
				// index 1 gives z,b,c; writing y at 0 gives y,b,c. Both the target and the list
				// box bound to the target must end the same.
				source.Add("c");
				source.Insert(0, "z");
				source.RemoveAt(1);
				source[0] = "y";
				Assert.Equal(new object[] { "y", "b", "c" }, ToArray(target));
				Assert.Equal(new object[] { "y", "b", "c" }, ToArray(list.Items));

				source.Clear();
				source.AddRange(new object[] { "d", "e" });
				// Adding to the target also reaches the source, so the connection still runs both
				// ways after a clear and a range add.
				target.Add("f");
				Assert.Equal(new object[] { "d", "e", "f" }, ToArray(source));
				Assert.Equal(new object[] { "d", "e", "f" }, ToArray(target));
			}
		}

		[Fact]
		public void Job03_CommandsRunFromEveryControlAndFollowEnabled()
		{
			Button button = new Button();
			LinkLabel link = new LinkLabel();
			ToolStripButton stripButton = new ToolStripButton("s");
			ToolStripMenuItem stripItem = new ToolStripMenuItem("m");
			ToolStrip strip = new ToolStrip(new ToolStripItem[] { stripButton });
			MenuStrip menuStrip = new MenuStrip();
			menuStrip.Items.Add(stripItem);
			MenuItem menuItem = new MenuItem("i");
			ToolBar toolBar = new ToolBar();
			ToolBarButton barButton = new ToolBarButton("t");
			toolBar.Buttons.Add(barButton);
			using (Form form = Ui.Show(button, link, strip, menuStrip, toolBar))
			{
				// The MenuItem cannot go into Controls, so it is attached through the form's
				// MainMenu after the form is shown.
				form.Menu = new MainMenu(new MenuItem[] { menuItem });
				ArrayList log = new ArrayList();
				Command command = new Command(delegate(ICommand c) { log.Add("run"); });
				EventHandler<BindingEventArgs> invoking = (s, e) => log.Add("invoking");
				EventHandler<BindingEventArgs> invoked = (s, e) => log.Add("invoked");
				BindingUtilities.BindCommand(button, command);
				BindingUtilities.BindCommand(link, command);
				BindingUtilities.BindCommand(stripButton, command);
				BindingUtilities.BindCommand(stripItem, command);
				BindingUtilities.BindCommand(menuItem, command);
				// With true, the asserts after the command is disabled expect toolBar.Buttons[0]
				// to be a new button rather than barButton, keeping its text "t".
				BindingUtilities.BindCommand(barButton, command, true);

				// The global handlers are attached only around the first click and removed in
				// finally, so they do not stay on BindingEvents for later tests; the log then
				// reads invoking, run, invoked.
				BindingEvents.CommandInvoking += invoking;
				BindingEvents.CommandInvoked += invoked;
				try { button.PerformClick(); }
				finally
				{
					BindingEvents.CommandInvoking -= invoking;
					BindingEvents.CommandInvoked -= invoked;
				}
				Assert.Equal(new object[] { "invoking", "run", "invoked" }, log.ToArray());

				// The five other bindings each run the command once, and with the global handlers
				// gone only "run" is logged: 3 entries from the first click plus 5 gives 8. The
				// link and toolbar clicks go through their protected On... methods.
				Ui.Raise(link, "OnClick", EventArgs.Empty);
				stripButton.PerformClick();
				stripItem.PerformClick();
				menuItem.PerformClick();
				Ui.Raise(toolBar, "OnButtonClick", new ToolBarButtonClickEventArgs(barButton));
				Assert.Equal(8, log.Count);

				command.Enabled = false;
				Assert.False(button.Enabled || link.Enabled || stripButton.Enabled || stripItem.Enabled || menuItem.Enabled);
				// The toolbar button is read back from the toolbar because the bound one has been
				// replaced; the copy stays disabled and keeps the text "t".
				ToolBarButton copy = toolBar.Buttons[0];
				Assert.NotSame(barButton, copy);
				Assert.False(copy.Enabled);
				Assert.Equal("t", copy.Text);

				command.Enabled = true;
				Assert.True(button.Enabled && link.Enabled && stripButton.Enabled && stripItem.Enabled && menuItem.Enabled && copy.Enabled);
				// Clicking the copy still runs the command, so the replacement keeps its binding:
				// 8 plus 1 gives 9.
				Ui.Raise(toolBar, "OnButtonClick", new ToolBarButtonClickEventArgs(copy));
				Assert.Equal(9, log.Count);
			}
		}

		[Fact]
		public void Job04_RadioChoicesSetAndFollowTheModel()
		{
			RadioButton red = new RadioButton(), blue = new RadioButton();
			ToolStripMenuItem small = new ToolStripMenuItem("s"), large = new ToolStripMenuItem("l");
			MenuStrip strip = new MenuStrip();
			strip.Items.AddRange(new ToolStripItem[] { small, large });
			MenuItem left = new MenuItem("l"), right = new MenuItem("r");
			using (Form form = Ui.Show(red, blue, strip))
			{
				form.Menu = new MainMenu(new MenuItem[] { left, right });
				ValueHolder colour = new ValueHolder(), size = new ValueHolder(), side = new ValueHolder();
				// Each radio binding names the value its control stands for; clicking a control
				// writes that value into the shared model, and writing the model checks the
				// matching control and unchecks the others.
				BindingUtilities.Bind(red, colour, "red");
				BindingUtilities.Bind(blue, colour, "blue");
				BindingUtilities.BindRadioSelection(small, size, 1);
				BindingUtilities.BindRadioSelection(large, size, 2);
				BindingUtilities.BindRadioSelection(left, side, "left");
				BindingUtilities.BindRadioSelection(right, side, "right");

				blue.PerformClick();
				large.PerformClick();
				right.PerformClick();
				Assert.Equal("blue", colour.Value);
				Assert.Equal(2, size.Value);
				Assert.Equal("right", side.Value);

				colour.Value = "red";
				size.Value = 1;
				side.Value = "left";
				Assert.True(red.Checked && small.Checked && left.Checked);
				Assert.False(blue.Checked || large.Checked || right.Checked);
			}
		}

		[Fact]
		public void Job05_ListControlsShowTheModelAndItsSelection()
		{
			ComboBox combo = new ComboBox();
			ToolStripComboBox stripCombo = new ToolStripComboBox();
			ToolStrip strip = new ToolStrip(new ToolStripItem[] { stripCombo });
			ListBox list = new ListBox();
			using (Ui.Show(combo, strip, list))
			{
				ArrayListModel items = new ArrayListModel(new object[] { "a", "b" });
				ValueHolder comboSelection = new ValueHolder(), stripSelection = new ValueHolder(), listSelection = new ValueHolder();
				// Bind returns the adapter context that BindSelection takes, so the items are
				// bound before the selection. The tool strip combo gets a renderer that shows each
				// item upper-cased.
				BindingUtilities.BindSelection(BindingUtilities.Bind(combo, items), combo, comboSelection);
				BindingUtilities.BindSelection(BindingUtilities.Bind(stripCombo, items, v => ((string) v).ToUpper()), stripCombo, stripSelection);
				BindingUtilities.BindSelection(BindingUtilities.Bind(list, items), list, listSelection);

				// Items trace: a,b plus c gives a,b,c; removing index 0 gives b,c; writing x at 0
				// gives x,c.
				items.Add("c");
				items.RemoveAt(0);
				items[0] = "x";
				Assert.Equal(new object[] { "x", "c" }, ToArray(combo.Items));
				Assert.Equal(new object[] { "X", "C" }, ToArray(stripCombo.Items));
				Assert.Equal(new object[] { "x", "c" }, ToArray(list.Items));

				combo.SelectedIndex = 1;
				stripCombo.SelectedIndex = 1;
				list.SelectedIndex = 1;
				Assert.Equal("c", comboSelection.Value);
				Assert.Equal("c", stripSelection.Value);
				Assert.Equal("c", listSelection.Value);

				// Writing a selection model moves each control's selected index to the row that
				// holds that value.
				comboSelection.Value = "x";
				stripSelection.Value = "x";
				listSelection.Value = "x";
				Assert.Equal(0, combo.SelectedIndex);
				Assert.Equal(0, stripCombo.SelectedIndex);
				Assert.Equal(0, list.SelectedIndex);

				// With the duplicate the items read x,c,c; each Remove takes out one "c", so two
				// removes leave only x.
				items.Add("c");
				items.Remove("c");
				items.Remove("c");
				Assert.Equal(new object[] { "x" }, ToArray(list.Items));
			}
		}

		[Fact]
		public void Job06_MultiSelectionAndCheckingFollowTheModels()
		{
			WithBoundSelections((list, checks, selected, checkedItems) =>
			{
				// Selecting rows 0 and 2 fills the selected model with a and c; removing a from
				// the model deselects row 0 only.
				list.SetSelected(0, true);
				list.SetSelected(2, true);
				Assert.Equal(new object[] { "a", "c" }, ToArray(selected));
				selected.Remove("a");
				Assert.Equal(new int[] { 2 }, ToInts(list.SelectedIndices));

				checks.SetItemChecked(1, true);
				Assert.Equal(new object[] { "b" }, ToArray(checkedItems));
				checkedItems.Add("c");
				Assert.True(checks.GetItemChecked(2));
				checkedItems.Remove("b");
				Assert.False(checks.GetItemChecked(1));
				// z is not among the items, so adding it to either model leaves the controls as
				// they were: only c checked and only row 2 selected.
				checkedItems.Add("z");
				selected.Add("z");
				Assert.Equal(new object[] { "c" }, ToArray(checks.CheckedItems));
				Assert.Equal(new int[] { 2 }, ToInts(list.SelectedIndices));
			});
		}

		[Fact]
		public void Job07_ListViewShowsItemsSelectionAndChecks()
		{
			// The selection and checking binders require these settings to match the model kind:
			// single takes one value, multi a list, and checks needs CheckBoxes.
			ListView single = new ListView(), multi = new ListView(), checks = new ListView();
			single.MultiSelect = false;
			checks.CheckBoxes = true;
			foreach (ListView view in new ListView[] { single, multi, checks })
				view.View = View.List;
			using (Ui.Show(single, multi, checks))
			{
				ArrayListModel items = new ArrayListModel(new object[] { "a", "b" });
				ValueHolder selection = new ValueHolder(), right = new ValueHolder();
				ArrayListModel selected = new ArrayListModel(), checkedItems = new ArrayListModel();
				// false binds without virtual mode; this one context serves both the selection and
				// the right-click selection of single.
				AdapterContext context = BindingUtilities.Bind(single, items, false);
				BindingUtilities.BindSelection(context, single, selection);
				BindingUtilities.BindRightSelection(context, single, right);
				BindingUtilities.BindSelection(BindingUtilities.Bind(multi, items, false), multi, selected);
				BindingUtilities.BindChecking(BindingUtilities.Bind(checks, items, false), checks, checkedItems);

				items.Add("c");
				items[0] = "x";
				Assert.Equal(new string[] { "x", "b", "c" }, Texts(single.Items));

				single.Items[1].Selected = true;
				Assert.Equal("b", selection.Value);
				selection.Value = "c";
				Assert.True(single.Items[2].Selected);

				// A right-click at the centre of row 0 sets the right-selection model to that
				// row's value.
				Ui.Raise(single, "OnMouseDown", Ui.RightClickOn(single.Items[0].Bounds));
				Assert.Equal("x", right.Value);

				multi.Items[0].Selected = true;
				multi.Items[2].Selected = true;
				Assert.Equal(new object[] { "x", "c" }, ToArray(selected));
				selected.Remove("x");
				Assert.False(multi.Items[0].Selected);

				checks.Items[1].Checked = true;
				Assert.Equal(new object[] { "b" }, ToArray(checkedItems));
				checkedItems.Add("c");
				Assert.True(checks.Items[2].Checked);

				// Clearing the selection to null leaves no row selected. Items x,b,c then become
				// x,b,c,null,b, and Remove takes the first b, leaving x,c,null,b; the null row
				// shows empty text.
				selection.Value = null;
				Assert.Empty(single.SelectedItems);
				items.Add(null);
				items.Add("b");
				items.Remove("b");
				Assert.Equal(new string[] { "x", "c", "", "b" }, Texts(single.Items));
			}
		}

		[Fact]
		public void Job08_VirtualListViewServesTheModelRows()
		{
			VirtualListView view = new VirtualListView();
			view.View = View.Details;
			view.Columns.Add("Name", 100);
			view.MultiSelect = false;
			using (Ui.Show(view))
			{
				ArrayListModel items = new ArrayListModel(new object[] { "a", "b" });
				ValueHolder selection = new ValueHolder(), right = new ValueHolder();
				// true binds in virtual mode; the asserts expect the rows in VirtualItems and
				// their count in VirtualListSize.
				AdapterContext context = BindingUtilities.Bind(view, items, true);
				BindingUtilities.BindSelection(context, view, selection);
				BindingUtilities.BindRightSelection(context, view, right);
				Assert.True(view.VirtualMode);

				// a,b plus c, minus index 0, with x written at 0, leaves x,c, hence two virtual
				// rows.
				items.Add("c");
				items.RemoveAt(0);
				items[0] = "x";
				Assert.Equal(2, view.VirtualListSize);
				Assert.Equal(new string[] { "x", "c" }, Texts(view.VirtualItems));

				view.SelectItem(1, true);
				Assert.Equal("c", selection.Value);
				// The Apps key copies the current selection, c, into the right-selection model; a
				// right-click on row 0 then replaces it with x.
				Ui.Raise(view, "OnKeyDown", new KeyEventArgs(Keys.Apps));
				Assert.Equal("c", right.Value);
				Ui.Raise(view, "OnMouseDown", Ui.RightClickOn(view.Items[0].Bounds));
				Assert.Equal("x", right.Value);

				// Row 1 is deselected first, then writing x to the model selects row 0, leaving
				// index 0 as the only selected row.
				view.SelectItem(1, false);
				selection.Value = "x";
				Assert.Equal(new int[] { 0 }, ToInts(view.SelectedIndices));

				// A plain ListView bound with virtual set to true is refused with
				// ArgumentException.
				Assert.Throws<ArgumentException>(() => BindingUtilities.Bind(new ListView(), items, true));
			}
		}

		[Fact]
		public void Job09_TreeViewShowsTheTreeItsSelectionAndChecks()
		{
			TreeView tree = new TreeView();
			tree.CheckBoxes = true;
			TreeView lazyTree = new TreeView();
			using (Ui.Show(tree, lazyTree))
			{
				DefaultTreeModel model = new DefaultTreeModel();
				DefaultTreeModelNode fruit = new DefaultTreeModelNode("fruit");
				DefaultTreeModelNode apple = new DefaultTreeModelNode("apple");
				fruit.Children.Add(apple);
				model.RootNode.Children.Add(fruit);
				ValueHolder selection = new ValueHolder(), right = new ValueHolder();
				ArrayListModel checkedNodes = new ArrayListModel();
				// The root's children appear directly in tree.Nodes and their children beneath
				// them; the model root has no TreeNode of its own.
				AdapterContext context = BindingUtilities.Bind(tree, model);
				BindingUtilities.BindSelection(context, tree, selection);
				BindingUtilities.BindRightSelection(context, tree, right);
				BindingUtilities.BindChecking(context, tree, checkedNodes);
				Assert.Equal("fruit", tree.Nodes[0].Text);
				Assert.Equal("apple", tree.Nodes[0].Nodes[0].Text);

				// Adding pear, removing apple and changing pear's value to plum leave fruit with
				// one node, whose text follows the new value.
				DefaultTreeModelNode pear = new DefaultTreeModelNode("pear");
				fruit.Children.Add(pear);
				fruit.Children.Remove(apple);
				pear.Value = "plum";
				Assert.Equal(new string[] { "plum" }, Texts(tree.Nodes[0].Nodes));

				// Selection models hold the model nodes themselves, not their texts, so the
				// asserts use Assert.Same.
				tree.SelectedNode = tree.Nodes[0].Nodes[0];
				Assert.Same(pear, selection.Value);
				selection.Value = fruit;
				Assert.Same(tree.Nodes[0], tree.SelectedNode);
				Ui.Raise(tree, "OnKeyDown", new KeyEventArgs(Keys.Apps));
				Assert.Same(fruit, right.Value);

				// Checking a node adds its model node to checkedNodes; adding fruit checks its
				// node, and clearing the model unchecks every node.
				tree.Nodes[0].Nodes[0].Checked = true;
				Assert.Equal(new object[] { pear }, ToArray(checkedNodes));
				checkedNodes.Add(fruit);
				Assert.True(tree.Nodes[0].Checked);
				checkedNodes.Clear();
				Assert.False(tree.Nodes[0].Checked || tree.Nodes[0].Nodes[0].Checked);

				DefaultTreeModel lazyModel = new DefaultTreeModel();
				lazyModel.RootNode.Children.Add(new LazyNode("1"));
				// The final true binds lazily: node "1" shows exactly one child node before
				// expansion although its model has none, and expanding runs PopulateChildren,
				// giving "1.a" and "1.b".
				BindingUtilities.Bind(lazyTree, lazyModel, new DefaultTreeViewNodeRenderer(), true);
				Assert.Single(lazyTree.Nodes[0].Nodes);
				lazyTree.Nodes[0].Expand();
				Assert.Equal(new string[] { "1.a", "1.b" }, Texts(lazyTree.Nodes[0].Nodes));
			}
		}

		[Fact]
		public void Job10_FileDialogNameFollowsTheModel()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				ValueHolder file = new ValueHolder();
				// Writing the model sets the dialog's FileName; the dialog's name flows back into
				// the model only when FileOk is raised.
				BindingUtilities.Bind(dialog, file);
				file.Value = "first.txt";
				Assert.Equal("first.txt", dialog.FileName);
				dialog.FileName = "second.txt";
				Ui.Raise(dialog, "OnFileOk", new CancelEventArgs());
				Assert.Equal("second.txt", file.Value);
			}
		}

		[Fact]
		public void Job11_BeanPropertyReportsOldAndNewValues()
		{
			TextBox text = new TextBox();
			using (Ui.Show(text))
			{
				Person person = new Person("Ann");
				PresentationModel presentation = new PresentationModel(person);
				// GetValueModel hands out one model per property name, so asking for Name twice
				// returns the same instance.
				IValueModel name = presentation.GetValueModel("Name");
				Assert.Same(name, presentation.GetValueModel("Name"));
				ArrayList seen = new ArrayList();
				name.ValueChanged += (s, e) => seen.Add((ValueModelEventArgs) e);
				BindingUtilities.BindProperty(text, "Text", name);
				Assert.Equal("Ann", text.Text);

				name.Value = "Bob";
				Assert.Equal("Bob", text.Text);
				ValueModelEventArgs first = (ValueModelEventArgs) seen[0];
				Assert.Equal("Ann", first.OldValue);
				Assert.Equal("Bob", first.NewValue);

				text.Text = "Cy";
				Assert.Equal("Cy", person.Name);

				// After ModelHolder moves to Dee, the Name model writes to Dee rather than the
				// first person, and the text box still follows it.
				presentation.ModelHolder.Value = new Person("Dee");
				name.Value = "Eve";
				Assert.Equal("Cy", person.Name);
				Assert.Equal("Eve", text.Text);

				Person fay = new Person("Fay");
				// Swapping through null and then to fay must still leave the Name model writing to
				// fay.
				presentation.ModelHolder.Value = null;
				presentation.ModelHolder.Value = fay;
				name.Value = "Gus";
				Assert.Equal("Gus", fay.Name);
			}
		}

		[Fact]
		public void Job12_ConvertersConvertAsNamed()
		{
			ValueHolder flag = new ValueHolder(true);
			BooleanNegatorConverter negator = new BooleanNegatorConverter(flag);
			Assert.Equal(false, negator.Value);
			negator.Value = true;
			Assert.Equal(false, flag.Value);

			ValueHolder number = new ValueHolder(3);
			Int2StringConverter text = new Int2StringConverter(number);
			Assert.Equal("3", text.Value);
			text.Value = "12";
			Assert.Equal(12, number.Value);
			// A string that does not parse as an int leaves the subject at 12.
			text.Value = "abc";
			Assert.Equal(12, number.Value);

			Assert.Equal(true, new IsEqualConverter(number, 12).Value);
			Assert.Equal(false, new IsEqualConverter(number, 13).Value);

			ValueHolder maybe = new ValueHolder();
			NotNullConverter notNull = new NotNullConverter(maybe);
			Assert.Equal(false, notNull.Value);
			maybe.Value = "x";
			Assert.Equal(true, notNull.Value);

			// Writes to the read-only converter are dropped: it keeps reading "12" and the subject
			// stays 12.
			ReadonlyStringConverter readOnly = new ReadonlyStringConverter(number);
			readOnly.Value = "99";
			Assert.Equal("12", readOnly.Value);
			Assert.Equal(12, number.Value);

			ArrayListModel words = new ArrayListModel(new object[] { "a" });
			UpperCaseList upper = new UpperCaseList(words);
			// Adding "B" through the converter stores "b" in words, while reading through the
			// converter upper-cases every word.
			upper.Add("B");
			Assert.Equal(new object[] { "a", "b" }, ToArray(words));
			Assert.Equal(new object[] { "A", "B" }, ToArray(upper));
			Assert.Equal("B", upper[1]);
		}

		/// <summary>
		/// Binds a multi-selection ListBox and a CheckedListBox to the items "a", "b" and "c" on a
		/// shown form, with an empty selected and checked model, and runs the body on them.
		/// </summary>
		internal static void WithBoundSelections(System.Action<ListBox, CheckedListBox, ArrayListModel, ArrayListModel> body)
		{
			ListBox list = new ListBox();
			// MultiExtended lets the list take a list model as its selection; RuleTests expects a
			// single-selection ListBox to refuse one.
			list.SelectionMode = SelectionMode.MultiExtended;
			CheckedListBox checks = new CheckedListBox();
			using (Ui.Show(list, checks))
			{
				ArrayListModel items = new ArrayListModel(new object[] { "a", "b", "c" });
				ArrayListModel selected = new ArrayListModel(), checkedItems = new ArrayListModel();
				BindingUtilities.BindSelection(BindingUtilities.Bind(list, items), list, selected);
				BindingUtilities.BindChecking(BindingUtilities.Bind(checks, items), checks, checkedItems);
				body(list, checks, selected, checkedItems);
			}
		}

		/// <summary>
		/// Copies any enumerable, such as a control's item collection or a list model, into an
		/// object array so xUnit compares contents rather than collection types.
		/// </summary>
		internal static object[] ToArray(IEnumerable items)
		{
			ArrayList list = new ArrayList();
			foreach (object item in items)
				list.Add(item);
			return list.ToArray();
		}

		internal static int[] ToInts(IEnumerable indices)
		{
			// Each element is unboxed as int, so this fits only collections of indices.
			return Array.ConvertAll(ToArray(indices), i => (int) i);
		}

		internal static string[] Texts(IEnumerable items)
		{
			// Any item that is not a ListViewItem is cast to TreeNode, so other item types throw
			// InvalidCastException.
			return Array.ConvertAll(ToArray(items), i => i is ListViewItem ? ((ListViewItem) i).Text : ((TreeNode) i).Text);
		}
	}

	/// <summary>A bean whose Name reports its changes.</summary>
	public class Person : AbstractModel
	{
		private string name;

		public Person(string name) { this.name = name; }

		public string Name
		{
			get { return name; }
			// The old name is kept before the assignment so the change event gets both values,
			// which Job11 reads as OldValue and NewValue.
			set { string old = name; name = value; FirePropertyChange("Name", old, value); }
		}

		public override object Clone() { return new Person(name); }

		/// <summary>
		/// CopyFrom goes through the Name setter, so copying a name also raises the change event.
		/// </summary>
		public override void CopyFrom(object other) { Name = ((Person) other).Name; }
	}

	/// <summary>A tree node whose two children appear when it is populated.</summary>
	public class LazyNode : DefaultTreeModelNode, ILazyTreeModelNode
	{
		public LazyNode(string value) : base(value) { }

		/// <summary>
		/// Only a node whose ToString is one character long reports children, so "1" expands while
		/// "1.a" and "1.b" do not, which stops the lazy tree one level down.
		/// </summary>
		public bool HasChildren() { return ToString().Length == 1; }

		public void PopulateChildren()
		{
			// Child values are built from this node's ToString, so node "1" yields "1.a" and
			// "1.b".
			Children.Add(new LazyNode(this + ".a"));
			Children.Add(new LazyNode(this + ".b"));
		}
	}

	/// <summary>Shows a list of words in upper case and stores written words in lower case.</summary>
	public class UpperCaseList : AbstractListConverter
	{
		public UpperCaseList(IListModel subject) : base(subject) { }

		/// <summary>
		/// Both casts assume strings; any other item type throws InvalidCastException.
		/// </summary>
		protected override object ConvertFromSubject(object subjectValue) { return ((string) subjectValue).ToUpper(); }

		protected override object ConvertToSubject(object value) { return ((string) value).ToLower(); }
	}
}
