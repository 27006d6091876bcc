using System;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding;
using Ralvelia.AppScan.Binding.Models;
using Ralvelia.AppScan.Binding.Models.List;

/// <summary>
/// A form whose text box, list box, label and button are bound to models: the button adds the
/// typed name to the list, and the label shows the name selected in the list.
/// </summary>
public static class Program
{
	[STAThread]
	public static void Main()
	{
		ValueHolder name = new ValueHolder("Ann");
		ValueHolder selected = new ValueHolder();
		ArrayListModel names = new ArrayListModel(new object[] { "Bob", "Cy" });

		TextBox text = new TextBox { Top = 10, Left = 10 };
		Button add = new Button { Top = 10, Left = 120, Text = "Add" };
		ListBox list = new ListBox { Top = 40, Left = 10 };
		Label shown = new Label { Top = 150, Left = 10 };
		Form form = new Form { Text = "Binding example" };
		form.Controls.AddRange(new Control[] { text, add, list, shown });

		BindingUtilities.BindProperty(text, "Text", name);
		BindingUtilities.BindSelection(BindingUtilities.Bind(list, names), list, selected);
		BindingUtilities.BindProperty(shown, "Text", selected);
		BindingUtilities.BindCommand(add, new Command(delegate(ICommand c) { names.Add(name.Value); }));
		Application.Run(form);
	}
}
