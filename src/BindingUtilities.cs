/*
 * Gathers static entry points that wire Windows Forms controls, commands and file dialogs to
 * value, list and tree models by constructing the matching connector or adapter object, which is
 * not stored. Item binders for combo boxes, list boxes, list views and tree views return the
 * adapter's AdapterContext. That context is then passed to the BindSelection, BindRightSelection
 * or BindChecking overload for the same control, so items are bound before selection or checking.
 * Several selection and checking binders first test the control's SelectionMode, MultiSelect or
 * CheckBoxes setting and throw NotSupportedException when it does not fit the kind of model. Lazy
 * list view binding requires the control to be a VirtualListView at run time.
 */
using Ralvelia.AppScan.Binding.Adapters;
using Ralvelia.AppScan.Binding.Connectors;
using Ralvelia.AppScan.Binding.Models;
using Models = Ralvelia.AppScan.Binding.Models;
using Selection = Ralvelia.AppScan.Binding.Adapters.Selection;
using System;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Models.List;
using Ralvelia.AppScan.Binding.Models.Tree;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Adapters.Renderer;
using Ralvelia.AppScan.Gui.UserControls;

namespace Ralvelia.AppScan.Binding
{
	/// <summary>
	/// Provides a set of utility methods for 
	/// the purpose of binding models and other related issues.
	/// </summary>
	public sealed class BindingUtilities
	{
		/// <summary>
		/// Private constructor: the class only offers static methods and cannot be instantiated
		/// from outside.
		/// </summary>
		private BindingUtilities() {}
		
		#region Binding code for models
		
		/// <summary>
		/// Links the model's "Value" property with the property named by property on obj; for
		/// example BindProperty(textBox, "Text", model) pairs textBox.Text with model.Value.
		/// Property names are plain strings, so a misspelled name is not caught at compile time.
		/// </summary>
		public static void BindProperty(object obj, string property, IValueModel model)
		{
			new PropertyConnector(model, "Value", obj, property);
		}
		
		public static void ConnectProperties(
			object obj1, string prop1,
			object obj2, string prop2)
		{
			new PropertyConnector(obj1, prop1, obj2, prop2);
		}
		
		/// <summary>
		/// Pairs two value models through their Value properties, the same as ConnectProperties
		/// with "Value" on both sides.
		/// </summary>
		public static void ConnectValueModels(IValueModel model1, IValueModel model2)
		{
			new PropertyConnector(model1, "Value", model2, "Value");
		}
		
		/// <summary>
		/// Keeps two list models in step through a ListModelConnector.
		/// </summary>
		public static void ConnectListModels(IListModel model1, IListModel model2)
		{
			new ListModelConnector(model1, model2);
		}
		
		#endregion
		
		
		
		#region Binding code for Buttons and Commands
		
		/// <summary>
		/// Each BindCommand overload picks the adapter class for the control type, chosen by the
		/// control argument's compile-time type.
		/// </summary>
		public static void BindCommand(Button button, ICommand command)
		{
			new ButtonAdapter(button, command);
		}
		
		/// <summary>
		/// As the ToolStripButtonAdapter code shows, a click invokes the command and the button's
		/// Enabled is tied to command.EnabledValueModel.
		/// </summary>
		public static void BindCommand(ToolStripButton toolStripButton, ICommand command)
		{
			new ToolStripButtonAdapter(toolStripButton, command);
		}
		
		public static void BindCommand(LinkLabel linkLabel, ICommand command)
		{
			new LinkLabelAdapter(linkLabel, command);
		}
		
		public static void BindCommand(MenuItem menuItem, ICommand command)
		{
			new MenuItemAdapter(menuItem, command);
		}
		
		public static void BindCommand(ToolStripMenuItem toolStripMenuItem, ICommand command)
		{
			new ToolStripMenuItemAdapter(toolStripMenuItem, command);
		}
		
		/// <summary>
		/// Binds the command to the given toolbar button. The icon of the button when disables will be instead with the disabled
		/// version of the icon (thus keeping the button layout).
		/// </summary>
		/// <param name="toolBarButton">the toolbar buttons to be binded to the command</param>
		/// <param name="command">the command the button is associated with</param>
		public static void BindCommand(ToolBarButton toolBarButton, ICommand command)
		{
			new ToolBarButtonAdapter(toolBarButton, command);
		}
		
		/// <summary>
		/// Binds the command to the given toolbar button. The icon of the button when disables will be instead with the disabled
		/// version of the icon if the <param>replaceButtonWhenDisabling</param> is set to <value>true</value>.
		/// </summary>
		/// <param name="toolBarButton">the toolbar buttons to be binded to the command</param>
		/// <param name="command">the command the button is associated with</param>
		/// <param name="replaceButtonWhenDisabling">wether to replace the icon in place of the disable icon</param>
		public static void BindCommand(ToolBarButton toolBarButton, ICommand command, bool replaceButtonWhenDisabling)
		{
			// The flag is assigned after the adapter is built; the overload without it leaves the
			// adapter's default value in place.
			ToolBarButtonAdapter adapter = new ToolBarButtonAdapter(toolBarButton, command);
			adapter.ReplaceButtonWhenDisabling = replaceButtonWhenDisabling;
		}
		
		#endregion
		
		#region Methods for binding Controls to Models
		
		/// <summary>
		/// Ties the radio button to one choice: checking it writes choice into model, and the
		/// button is checked when model.Value equals choice.
		/// </summary>
		public static void Bind(RadioButton radioButton, IValueModel model, object choice)
		{
			new RadioButtonAdapter(radioButton, model, choice);
		}
		
		/// <summary>
		/// Menu counterparts of the radio binding, each item standing for one choice of the shared
		/// model.
		/// </summary>
		public static void BindRadioSelection(ToolStripMenuItem toolStripMenuItem, IValueModel model, object choice)
		{
			new ToolStripMenuItemRadioSelectionAdapter(toolStripMenuItem, model, choice);
		}
		
		public static void BindRadioSelection(MenuItem menuItem, IValueModel model, object choice)
		{
			new MenuItemRadioSelectionAdapter(menuItem, model, choice);
		}

        /// <summary>
        /// Binds the combo box's items to items and returns the adapter's context, which maps model
        /// items to view items; hand it to BindSelection for this combo box.
        /// </summary>
        public static AdapterContext Bind(ComboBox control, IListModel items)
        {
            ComboBoxAdapter adapter = new ComboBoxAdapter(control, items);
            return adapter.Context;
        }

        /// <summary>
        /// Same as above, also passing itemRenderer to the adapter.
        /// </summary>
        public static AdapterContext Bind(ComboBox control, IListModel items, ListControlItemRenderer itemRenderer)
        {
            ComboBoxAdapter adapter = new ComboBoxAdapter(control, items, itemRenderer);
            return adapter.Context;
        }

	    public static AdapterContext Bind(ToolStripComboBox control, IListModel items)
	    {
	        ToolStripComboBoxAdapter adapter = new ToolStripComboBoxAdapter(control, items);
	        return adapter.Context;
	    }

	    public static AdapterContext Bind(ToolStripComboBox control, IListModel items, ListControlItemRenderer itemRenderer)
	    {
	        ToolStripComboBoxAdapter adapter = new ToolStripComboBoxAdapter(control, items, itemRenderer);
	        return adapter.Context;
	    }

		/// <summary>
		/// Takes the context returned by Bind for this control, so Bind has to run first; selection
		/// holds the single selected model item.
		/// </summary>
		public static void BindSelection(AdapterContext context, ComboBox comboBox, IValueModel selection)
		{
            new Selection.ComboBoxSelectionAdapter(context, comboBox, selection);
		}

		public static void BindSelection(AdapterContext context, ToolStripComboBox comboBox, IValueModel selection)
	    {
            new Selection.ToolStripComboBoxSelectionAdapter(context, comboBox, selection);
	    }

        public static AdapterContext Bind(ListBox control, IListModel items)
        {
            ListBoxAdapter adapter = new ListBoxAdapter(control, items);
            return adapter.Context;
        }

        public static AdapterContext Bind(ListBox control, IListModel items, ListControlItemRenderer itemRenderer)
        {
            ListBoxAdapter adapter = new ListBoxAdapter(control, items, itemRenderer);
            return adapter.Context;
        }
		
		public static void BindSelection(AdapterContext context, ListBox listBox, IValueModel selection)
		{
			// A single-value selection needs SelectionMode.One; MultiSimple, MultiExtended and
			// None all throw.
			if (listBox.SelectionMode != SelectionMode.One)
				throw new NotSupportedException("ListBox selection-mode is not set to single selection!");
			
            new Selection.ListBoxSingleSelectionAdapter(context, listBox, selection);
		}
		
		public static void BindSelection(AdapterContext context, ListBox listBox, IListModel selection)
		{
			// A list model of selected items needs MultiSimple or MultiExtended; One and None
			// throw.
			if (listBox.SelectionMode != SelectionMode.MultiSimple && listBox.SelectionMode != SelectionMode.MultiExtended)
				throw new NotSupportedException("ListBox selection-mode is not set to multi selection!");
			
            new Selection.ListBoxSelectionAdapter(context, listBox, selection);
		}
		
		/// <summary>
		/// Unlike the ListBox binders, no mode check is made before binding the checked items.
		/// </summary>
		public static void BindChecking(AdapterContext context, CheckedListBox listBox, IListModel selection)
		{
			new Selection.ListBoxCheckingAdapter(context, listBox, selection);
		}

        public static AdapterContext Bind(ListView control, IListModel items, bool asLazy)
        {
            // asLazy true requires a VirtualListView at run time and otherwise throws
            // ArgumentException naming "control"; asLazy false uses ListViewAdapter for any
            // ListView, a VirtualListView included.
            if(asLazy)
            {
                if (control is VirtualListView)
                {
                    return new VirtualListViewAdapter((VirtualListView)control, items).Context;
                }
                else
                {
                    string message = "the control type should be VirtualListView";
                    throw new ArgumentException(message, "control");
                }
            }
            else
            {
                ListViewAdapter adapter = new ListViewAdapter(control, items);
                return adapter.Context;
            }
        }

        /// <summary>
        /// Same choice as the overload above, with renderer passed to whichever adapter is built.
        /// </summary>
        public static AdapterContext Bind(ListView control, IListModel items, ListViewItemRenderer renderer, bool asLazy)
        {
            if(asLazy)
            {
                if (control is VirtualListView)
                {
                    return new VirtualListViewAdapter((VirtualListView)control, items, renderer).Context;
                }
                else
                {
                    string message = "the control type should be VirtualListView";
                    throw new ArgumentException(message, "control");
                }
            }
            else
            {
                ListViewAdapter adapter = new ListViewAdapter(control, items, renderer);
                return adapter.Context;
            }
        }
		
		public static void BindSelection(AdapterContext context, ListView listView, IListModel selection)
		{
            // A list model of selected items requires MultiSelect to be true.
            if (!listView.MultiSelect)
                throw new NotSupportedException("ListView selection-mode is not set to multi selection!");

            new Selection.ListViewSelectionAdapter(context, listView, selection);
		}
		
		public static void BindSelection(AdapterContext context, ListView listView, IValueModel selection)
		{
			// A single value requires MultiSelect to be false. When the argument's compile-time
			// type is VirtualListView, C# picks the VirtualListView overload below instead, so a
			// virtual list held in a ListView variable gets the plain ListView adapter.
			if (listView.MultiSelect)
				throw new NotSupportedException("ListView selection-mode is not set to single selection!");
			
            new Selection.ListViewSingleSelectionAdapter(context, listView, selection);
		}

        public static void BindSelection(AdapterContext context, VirtualListView listView, IValueModel selection)
        {
            if (listView.MultiSelect)
                throw new NotSupportedException("ListView selection-mode is not set to single selection!");

            new Selection.VirtualListViewSelectionAdapter(context, listView, selection);
        }
		
		public static void BindChecking(AdapterContext context, ListView listView, IListModel selection)
		{
            // Requires CheckBoxes enabled; the checked rows, not the highlighted ones, go into
            // selection.
            if(!listView.CheckBoxes)
                throw new NotSupportedException("ListView check-boxes are not enabled!");
			
            new Selection.ListViewCheckingAdapter(context, listView, selection);
		}

        public static AdapterContext Bind(TreeView control, ITreeModel model, ITreeViewNodeRenderer renderer, bool asLazy)
        {
            // asLazy picks LazyTreeViewAdapter over TreeViewAdapter; unlike the list view
            // overloads, no special control type is required.
            if (asLazy)
            {
                LazyTreeViewAdapter lazyAdapter = new LazyTreeViewAdapter(control, model, renderer);
                return lazyAdapter.Context;
            }
            else
            {
                TreeViewAdapter adapter = new TreeViewAdapter(control, model, renderer);
                return adapter.Context;
            }
        }

        /// <summary>
        /// Always builds the non-lazy adapter; the next overload also omits the renderer.
        /// </summary>
        public static AdapterContext Bind(TreeView control, ITreeModel model, ITreeViewNodeRenderer renderer)
        {
            TreeViewAdapter adapter = new TreeViewAdapter(control, model, renderer);
            return adapter.Context;
        }

        public static AdapterContext Bind(TreeView control, ITreeModel model)
        {
            TreeViewAdapter adapter = new TreeViewAdapter(control, model);
            return adapter.Context;
        }

        public static void BindSelection(AdapterContext context, TreeView treeView, IValueModel selection)
        {
            new Selection.TreeViewSingleSelectionAdapter(context, treeView, selection);
        }
        
        /// <summary>
        /// Right-selection variants use their own adapter types; for the ListView and
        /// VirtualListView pair the overload is again chosen by compile-time type.
        /// </summary>
        public static void BindRightSelection(AdapterContext context, TreeView treeView, IValueModel selection)
        {
        	new Selection.TreeViewSingleRightSelectionAdapter(context, treeView, selection);
        }

        public static void BindRightSelection(AdapterContext context, ListView listView, IValueModel selection)
        {
        	new Selection.ListViewSingleRightSelectionAdapter(context, listView, selection);
        }

        public static void BindRightSelection(AdapterContext context, VirtualListView listView, IValueModel selection)
        {
        	new Selection.VirtualListViewSingleRightSelectionAdapter(context, listView, selection);
        }
		
		public static void BindChecking(AdapterContext context, System.Windows.Forms.TreeView treeView, IListModel selection)
		{
			// Requires TreeView.CheckBoxes to be true before checked nodes are bound.
			if (!treeView.CheckBoxes)
				throw new NotSupportedException("TreeView check-boxes are not enabled!");
			
			new Selection.TreeViewCheckingAdapter(context, treeView, selection);
		}
		
		#endregion
		
		
		#region Methods for binding FileDialogs to Models
		
		/// <summary>
		/// Links the dialog to a value model through a FileDialogAdapter.
		/// </summary>
		public static void Bind(FileDialog dialog, IValueModel model)
		{
			new FileDialogAdapter(dialog, model);
		}
		
		
		#endregion
	}
}
